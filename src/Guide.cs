/*
 * While the PlayerPrefs key named by PP is unset, reading as 0, it shows each guides entry alone
 * for three seconds in turn. It then hides all of them and sets the key to 1, so later runs just
 * hide them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Guide : MonoBehaviour
{
  public GameObject[] guides;
  public string PP;
  // Use this for initialization
  void Start()
  {
    if (PlayerPrefs.GetInt(PP) == 0)
    {
      StartCoroutine(Go());
    }
    else
    {
      for (int i = 0; i < guides.Length; i++)
      {
        guides[i].SetActive(false);
      }
    }
  }
  IEnumerator Go()
  {
    for (int i = 0; i < guides.Length; i++)
    {
      for (int j = 0; j < guides.Length; j++)
      {
        guides[j].SetActive(false);
      }
      guides[i].SetActive(true);
      yield return new WaitForSeconds(3);
    }
    for (int i = 0; i < guides.Length; i++)
    {
      guides[i].SetActive(false);
    }
    PlayerPrefs.SetInt(PP, 1);
  }
}
