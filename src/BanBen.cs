/*
 * Runs a startup screen that fades the back image out and checks a server for the current version.
 * GetWebData downloads three text files in turn: the first holds the version, and the second and
 * third supply the panel texts. A zero server version shows TingFuPlane, a newer version shows
 * UpDatePlane, and otherwise Go loads the next scene. A failed first download retries through
 * ReFresh.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class BanBen : MonoBehaviour
{
    public Text zhuangtai;
    public Text BanBenHao;
    public Text Test;
    public Image back;
    public Animation yuanziyu;
    private float alpha = 1;
    private bool shunjian = false;
    void Update()
    {
        //渐渐消失
        if (shunjian == true)
        {
            if (alpha > 0)
            {
                // Alpha drops by half a unit per second, so it goes from 1 to 0 in about two
                // seconds. The last value written can be slightly below zero.
                alpha -= Time.deltaTime / 2;
                back.GetComponent<Image>().color = new Color(255, 255, 255, alpha);
            }
            else
            {
                shunjian = false;
            }
        }

    }
    public GameObject UpDatePlane;
    public GameObject TingFuPlane;

    public Text TingFuXiangQing;
    public Text GengXinNeiRong;
    public Button concel;
    public Button DownLoad;
    void Start()
    {
        TingFuPlane.SetActive(false);
        UpDatePlane.SetActive(false);
        concel.onClick.AddListener(delegate ()
        {
            Invoke("Go", 1);
        });
        DownLoad.onClick.AddListener(delegate ()
        {
            Application.OpenURL("http://game-site.example");
        });
        Invoke("Wait", 0.5f);
        yuanziyu.Play();
    }

    void Wait()
    {
        shunjian = true;

    }
    public void GetData()
    {
        StartCoroutine(GetWebData());
    }
    public IEnumerator GetWebData()
    {
        WWW w = new WWW("http://www.game-data.example/zcbbh.txt");
        yield return w;
        WWW w2 = new WWW("http://www.game-data.example/zcgxnr.txt");
        yield return w2;
        WWW w3 = new WWW("http://www.game-data.example/zctfxq.txt");
        yield return w3;

        // Application.version must be a plain float such as 1.5; a value like 1.5.2 makes
        // float.Parse throw.
        float appVersion = float.Parse(Application.version);
        if (w.isDone && w.error == null)
        {
            string shuzi = w.text;
            string shuzi2 = "";
            // Starting at index 1 skips the first character, so text X1.5 yields 1.5.
            for (int i = 1; i < shuzi.Length; i++)
            {
                shuzi2 += shuzi[i].ToString();
            }
            float serverVersion = float.Parse(shuzi2);
            zhuangtai.text = "服务器连接成功！";
            BanBenHao.text = w.text;



            if (serverVersion == 0)
            {
                TingFuPlane.SetActive(true);
                TingFuXiangQing.text = w3.text;
                yield break;
            }
            if (appVersion < serverVersion)
            {
                UpDatePlane.SetActive(true);
                GengXinNeiRong.text = w2.text;
                yield break;

            }
            // Only an up-to-date app moves on by itself; when either panel opens, the coroutine
            // stops and the cancel button has to call Go.
            Invoke("Go", 2);
        }
        else
        {

            zhuangtai.text = "服务器连接失败！";
            Invoke("ReFresh", 2);
        }
    }

    public void Go()
    {
        // An unset key reads as 0, so JianWei loads until the preference is set to 1.
        if (PlayerPrefs.GetInt("IsGuideJianWei") == 1)
        {
            SceneManager.LoadScene("Main_Menu");
            return;
        }
        SceneManager.LoadScene("JianWei");
    }

    void ReFresh()
    {
        StartCoroutine(GetWebData());
    }
}
