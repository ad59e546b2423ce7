/*
 * Holds scene-switching actions for buttons. ReStart reloads the scene at index 0 of the currently
 * loaded scenes, and the other methods load fixed scenes by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class controller : MonoBehaviour
{

    public void ReStart()
    {
        SceneManager.LoadScene(SceneManager.GetSceneAt(0).name);
    }

    public void BackToMainMenu()
    {
        //回到主菜单
        SceneManager.LoadScene("Main_Menu");
    }

    public void BackToChoose_Scene()
    {
        //回到选关
        SceneManager.LoadScene("Choose_Scene");
    }

    public void BackToPaiHangBang()
    {
        SceneManager.LoadScene("PaiHangBang");
    }


}
