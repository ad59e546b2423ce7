/*
 * Shows the PlayerPrefs value stored under GuanQia over i, such as 3/10.
 */
using UnityEngine;
using UnityEngine.UI;

public class Jindu : MonoBehaviour
{
  public string GuanQia;
  public Text text;
  public int i;
  // Use this for initialization
  void Start()
  {
    text.text = "关卡进度：" + PlayerPrefs.GetInt(GuanQia).ToString() + "/" + i;
  }
}
