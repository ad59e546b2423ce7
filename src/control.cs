/*
 * Provides one public method per destination for UI events. Each method loads a fixed scene by
 * name: Main_Menu, Choose_Scene, Change_color, FanKui, JiaoCheng, JianWei or FirstScene. These
 * names must match scenes in the build.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class control : MonoBehaviour
{
    public void BackToMainMenu()
    {
        SceneManager.LoadScene("Main_Menu");
    }

    public void BackToChange_Scene()
    {
        SceneManager.LoadScene("Choose_Scene");
    }

    public void GoToChange_color()
    {
        SceneManager.LoadScene("Change_color");
    }

    public void GoToFanKui()
    {
        SceneManager.LoadScene("FanKui");
    }
    public void GoToJiaoCheng()
    {
        SceneManager.LoadScene("JiaoCheng");
    }

    public void GoToJianWei()
    {
        SceneManager.LoadScene("JianWei");
    }
    public void GoToFirstScene()
    {
        SceneManager.LoadScene("FirstScene");
    }
}
