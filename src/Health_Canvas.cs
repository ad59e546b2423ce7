/*
 * Each frame reads the Knight's Player health and shows it as text and as a bar fill out of 100,
 * so 75 fills 0.75.
 */
using UnityEngine;
using UnityEngine.UI;

public class Health_Canvas : MonoBehaviour
{
  public Image bar;
  public Text health_;

  void Update()
  {
    bar.fillAmount = GameObject.Find("Knight").GetComponent<Player>().health / 100f;
    health_.text = GameObject.Find("Knight").GetComponent<Player>().health.ToString();
  }
}
