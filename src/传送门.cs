/*
 * Spins a portal, and one second after Player contact it can save level progress. It then stores
 * bianhao under the Scene key and loads LoadScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class 传送门 : MonoBehaviour
{
    public string bianhao;
    public string GuanQia;
    public bool 存储=true;

    void Update()
    {
        //朝传送门原地自转
        transform.Rotate(0, 0, 0.1f);
    }

    void OnTriggerEnter2D(Collider2D b)
    {
        //如果Tag是Player，调用函数
        if (b.tag == "Player")
        {
            Invoke("SaveAndLoad", 1f);
        }

    }


    void SaveAndLoad()
    {
        if (存储)
        {
            // Progress is the number after the first seven characters of bianhao, minus one, so a
            // tail of 3 stores 2. A bianhao shorter than eight characters makes Substring or Parse
            // throw.
            if (GuanQia == "spring")
            {
                //获取当前关卡的编号，以便下一次打开游戏的时候直接进入当前关卡地图。
                PlayerPrefs.SetInt("Spring", (int)(float.Parse(bianhao.Substring(7)) - 1));
            }
            if (GuanQia == "winter")
            {
                //获取当前关卡的编号，以便下一次打开游戏的时候直接进入当前关卡地图。
                PlayerPrefs.SetInt("Winter", (int)(float.Parse(bianhao.Substring(7)) - 1));
            }
        }
        //传送门所连接场景的名字
        PlayerPrefs.SetString("Scene", bianhao);
        SceneManager.LoadScene("LoadScene");
    }
}
