/*
 * Tracks height as the player's y plus 41, refreshing t1 every 0.2 seconds while "Knight" has a
 * Player component. Once it is gone, it writes the final height and coins to t2 and t3 over eleven
 * short steps. It then adds the coins to the saved "JinBi" total and posts the height to the
 * leaderboard under the saved userName.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;


public class HIGH_JinBi : MonoBehaviour
{
  public GameObject player;
  private int JinBi;
  public Text t1;
  public Text t2;
  public Text t3;
  bool flag = true;
  private void Start()
  {
    StartCoroutine(AdjustText());
  }
  IEnumerator AdjustText()
  {
    while (flag)
    {
      if (GameObject.Find("Knight").GetComponent<Player>())
      {
        t1.text = Mathf.Round(player.transform.position.y + 41).ToString();
        yield return new WaitForSeconds(0.2f);
      }
      else
      {
        for (int i = 0; i <= 10; i++)
        {
          t2.text = "高度：" + Mathf.Round(player.transform.position.y + 41).ToString();
          // The rounded height is cast before the division, so integer division applies: 123 gives
          // 24 coins.
          JinBi = (int)Mathf.Round(player.transform.position.y + 41) / 5;
          t3.text = "金币：" + JinBi.ToString();
          // Clearing flag ends the outer loop after this branch, so the coins are credited once.
          flag = false;
          yield return new WaitForSeconds(0.01f);
        }
        PlayerPrefs.SetInt("JinBi", PlayerPrefs.GetInt("JinBi") + JinBi);
        StartCoroutine(LeaderBoardManager.CreateNewHighScore(PlayerPrefs.GetString("userName"), (int)Mathf.Round(player.transform.position.y + 41)));
      }
    }
  }
}
