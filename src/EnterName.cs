/*
 * Picks a user name on first launch. If PlayerPrefs "IsHaveName" is 1, it calls GetData on the
 * BanBen component of "Canvas" and hides itself. Otherwise it fills in a random name. On click, it
 * fetches the leaderboard through LeaderBoardManager.GetHighScore. GetHighScoreCallBack then
 * either offers Login and Regist for a taken name or calls new_name. new_name stores the name,
 * posts a zero-score entry and hands over to BanBen.GetData.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.Events;
public class EnterName : MonoBehaviour
{
  public Button button;
  public InputField i;
  public GameObject Warn;

  public Button Login;
  public Button Regist;
  bool found;

  // Use this for initialization
  void Start()
  {

    if (PlayerPrefs.GetInt("IsHaveName") == 1)
    {
      GameObject.Find("Canvas").GetComponent<BanBen>().GetData();
      gameObject.SetActive(false);
      return;
    }

    // Integer Random.Range excludes its upper bound, so the suffix runs from 1 to 9999.
    i.text = "用户" + Random.Range(1, 10000);
    button.onClick.AddListener(delegate ()
    {
      if (i.text.Trim() != "")
      {
        // Reset before each request so the callback only sees a match from this lookup.
        found = false;
        StartCoroutine(LeaderBoardManager.GetHighScore(GetHighScoreCallBack));
      }
      else
      {
        Warn.SetActive(true);
        GameObject.Find("WarnText").GetComponent<Text>().text = "用户名不规范！";
        Login.gameObject.SetActive(false);
        Regist.gameObject.SetActive(false);
        Invoke("Close", 1);
      }
    });
  }
  void Close()
  {
    Warn.SetActive(false);
  }
  void new_name()
  {
    PlayerPrefs.SetString("userName", i.text);
    PlayerPrefs.SetInt("IsHaveName", 1);
    StartCoroutine(CreateNewHighScore());
    GameObject.Find("Canvas").GetComponent<BanBen>().GetData();
    gameObject.SetActive(false);
  }
  void OpenNewGame()
  {

    new_name();
  }
  void OpenRegist()
  {
    Warn.SetActive(false);
  }
  /// <summary>
  /// Compares the exact typed text, untrimmed, with each returned userName and stops at the first
  /// match.
  /// </summary>
  public void GetHighScoreCallBack(List<userData> save)
  {
    foreach (userData d in save)
    {
      if (d.userName == i.text)
      {
        found = true;
        Warn.SetActive(true);
        GameObject.Find("WarnText").GetComponent<Text>().text = "已有此账号！如果是您的账号请直接登录，如果非您的账号请注册！";
        Login.gameObject.SetActive(true);
        Regist.gameObject.SetActive(true);
        Login.onClick.AddListener(OpenNewGame);
        Regist.onClick.AddListener(OpenRegist);
        break;
      }
    }
    if (!found)
    {
      new_name();
    }
  }
  public IEnumerator CreateNewHighScore()
  {
    using UnityWebRequest www = new UnityWebRequest("http://dreamlo.com/lb/YOUR_DREAMLO_PRIVATE_CODE/add/" + UnityWebRequest.EscapeURL(i.text) + "/" + 0);
    yield return www.SendWebRequest();

    if (www.isHttpError || www.isNetworkError)
    {
      Debug.LogError(www.error);
    }
    else
    {
      Debug.Log("添加成功！");
    }
  }

}
