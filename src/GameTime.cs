/*
 * Counts play time in whole seconds, updating text each second while "Knight" still has a Player
 * component. Once the component is gone, it writes the final count to text2 over 101 short steps
 * and clears flag, so the loop ends after that pass.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameTime : MonoBehaviour
{
  private int seconds;
  public Text text;
  public Text text2;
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
        seconds += 1;
        text.text = "用时：" + seconds.ToString() + "秒";
        yield return new WaitForSeconds(1);
      }
      else
      {
        for (int i = 0; i <= 100; i++)
        {
          text2.text = "用时：" + seconds.ToString() + "秒";
          flag = false;
          yield return new WaitForSeconds(0.01f);
        }
      }
    }
  }
}
