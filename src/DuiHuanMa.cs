/*
 * Redeems typed codes for coins. Start finds the "Plane" popup and the "JinBi" text, hides the
 * popup and the warning, and wires the button to Redeem. Redeem compares the input with four fixed
 * codes. Each code has its own PlayerPrefs flag key, so it pays out once per saved profile. On
 * first use it adds the reward to the stored "JinBi" total, sets the flag, and ShowReward shows
 * the amount for three seconds. A repeated code shows the warning for one second instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class DuiHuanMa : MonoBehaviour
{
  public InputField i;
  public Button a;
  Text coinText;
  public GameObject warn;
  int reward;
  private GameObject Plane;
  void Start()
  {
    // GameObject.Find skips inactive objects, so "Plane" and "JinBi" must be active when Start
    // runs, before the popup is hidden below.
    Plane = GameObject.Find("Plane");
    coinText = GameObject.Find("JinBi").GetComponent<Text>();
    Plane.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
    Plane.SetActive(false);
    warn.SetActive(false);
    a.onClick.AddListener(Redeem);
  }
  void ShowReward()
  {
    Plane.SetActive(true);
    coinText.text = reward.ToString();
    Invoke("Over", 3);
  }
  void CloseWarn()
  {
    warn.SetActive(false);
  }
  void Over()
  {
    Plane.SetActive(false);
  }
  void Redeem()
  {
    if (i.text == "原子鱼")
    {
      // GetInt returns 0 for a missing key, so an unused code reads as 0.
      if (PlayerPrefs.GetInt("_1") == 0)
      {
        reward = 1000000;
        // For example, a stored 500 plus a 200 reward saves 700.
        PlayerPrefs.SetInt("JinBi", PlayerPrefs.GetInt("JinBi") + reward);
        PlayerPrefs.SetInt("_1", 1);
        ShowReward();
      }
      else
      {
        warn.SetActive(true);
        Invoke("CloseWarn", 1);
      }
    }
    if (i.text == "20060225")
    {
      if (PlayerPrefs.GetInt("_2") == 0)
      {
        reward = 200;
        PlayerPrefs.SetInt("JinBi", PlayerPrefs.GetInt("JinBi") + reward);
        PlayerPrefs.SetInt("_2", 1);
        ShowReward();
      }
      else
      {
        warn.SetActive(true);
        Invoke("CloseWarn", 1);

      }
    }
    if (i.text == "20060805")
    {
      if (PlayerPrefs.GetInt("_4") == 0)
      {
        reward = 200;
        PlayerPrefs.SetInt("JinBi", PlayerPrefs.GetInt("JinBi") + reward);
        PlayerPrefs.SetInt("_4", 1);
        ShowReward();
      }
      else
      {
        warn.SetActive(true);
        Invoke("CloseWarn", 1);
      }
    }
    if (i.text == "813")
    {
      if (PlayerPrefs.GetInt("_3") == 0)
      {
        reward = 150;
        PlayerPrefs.SetInt("JinBi", PlayerPrefs.GetInt("JinBi") + reward);
        PlayerPrefs.SetInt("_3", 1);
        ShowReward();
      }
      else
      {
        warn.SetActive(true);
        Invoke("CloseWarn", 1);
      }
    }
  }
}
