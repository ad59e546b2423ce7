/*
 * Wires the start button. If HaveSave is 1, it opens Choose_Scene; otherwise it writes a fresh
 * save with scene 1, GuanQia 1 and WuQi 0, then loads JuQing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuSave : MonoBehaviour
{
    public Button start;
    void Start()
    { 
        start.onClick.AddListener(delegate () {
            if (PlayerPrefs.GetInt("HaveSave") == 1)
            {
                SceneManager.LoadScene("Choose_Scene");
            }
            else {
                PlayerPrefs.SetInt("HaveSave", 1);
                PlayerPrefs.SetInt("Scene", 1);
                PlayerPrefs.SetInt("GuanQia",1);
                // WuQi is the weapon index that Player reads in Start and Cut.
                PlayerPrefs.SetInt("WuQi", 0);
                SceneManager.LoadScene("JuQing");
            }
        });
    }
}
