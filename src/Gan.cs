/*
 * Every 0.01 seconds, reads this object's local x. Above 20 it calls Player.right(), below -20 it
 * calls Player.left(), and in between it calls neither.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Gan : MonoBehaviour
{
  private bool T;
  private bool R;
  public GameObject Player;
  // Use this for initialization
  void Start()
  {
    StartCoroutine(Go());
  }

  IEnumerator Go()
  {
    while (true)
    {
      if (transform.localPosition.x > 20)
      {
        R = false;
        T = true;
      }
      else if (transform.localPosition.x < -20)
      {
        T = false;
        R = true;
      }
      else
      {
        T = true;
        R = true;
      }
      // For example, x = -25 leaves T false, so left() is called; x = 25 leaves only R false, so
      // right() is called.
      if (T == false)
      {
        Player.GetComponent<Player>().left();
      }
      else if (R == false)
      {
        Player.GetComponent<Player>().right();
      }
      yield return new WaitForSeconds(0.01f);
    }
  }
}
