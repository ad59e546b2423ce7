/*
 * Enemy that aims and fires at "Knight". Every 6.5 to 7.2 seconds it sets the gong sprite to idle,
 * switches to ready 3 to 4.5 seconds later, and spawns jian at the gong's pose 1 to 1.5 seconds
 * after that. Update turns gong toward the knight, flips cu to face it, and fills Bar from health
 * out of 90. Health drops through ShangHai or by one per "ZiDan" trigger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GongjianshouAI : MonoBehaviour
{
  public Image Bar;
  private int health = 90;
  public GameObject cu;
  public GameObject i;
  public GameObject gong;
  public GameObject jian;
  public GameObject MuBei;
  public GameObject BaoXiang;
  public Sprite idle;
  public Sprite ready;
  int BQ;
  GameObject knight;
  void Start()
  {
    knight = GameObject.Find("Knight");
    StartCoroutine(delaytime());
  }
  IEnumerator delaytime()
  {
    while (true)
    {
      getm();
      yield return new WaitForSeconds(Random.Range(6.5f, 7.2f));
    }

  }
  public void ShangHai(int i)
  {
    health -= i;
  }

  void getm()
  {
    gong.GetComponent<SpriteRenderer>().sprite = idle;
    Invoke("Go2", Random.Range(3f, 4.5f));
  }
  void Go2()
  {
    gong.GetComponent<SpriteRenderer>().sprite = ready;
    Invoke("Go3", Random.Range(1f, 1.5f));
  }
  void Go3()
  {
    Instantiate(jian, gong.transform.position, gong.transform.rotation);
    gong.GetComponent<SpriteRenderer>().sprite = idle;
  }
  void OnTriggerEnter2D(Collider2D collision)
  {
    if (collision.tag == "ZiDan")
    {
      health--;
    }
  }
  // Update is called once per frame
  void Update()
  {
    // Atan2 gives the direction to the knight in degrees around the z axis.
    Vector2 toKnight = knight.transform.position - transform.position;  //趋近角度
    float angle = Mathf.Atan2(toKnight.y, toKnight.x) * Mathf.Rad2Deg;
    gong.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);

    if (knight.transform.position.x > cu.transform.position.x)
    {
      cu.transform.localScale = new Vector3(1, 1, 1);
    }
    else
    {
      cu.transform.localScale = new Vector3(-1, 1, 1);
    }

    // Random.Range(1, 5) yields 1 to 4, so BaoXiang spawns one time in four and MuBei otherwise,
    // 10 units above this object.
    if (health <= 0)
    {
      if (Random.Range(1, 5) == 1)
      {
        Instantiate(BaoXiang, new Vector3(transform.position.x, transform.position.y + 10, 0), Quaternion.identity);
      }
      else
      {
        Instantiate(MuBei, new Vector3(transform.position.x, transform.position.y + 10, 0), Quaternion.identity);
      }
      Destroy(i);
    }

    // For example, health 45 gives a fill of 0.5.
    Bar.fillAmount = health / 90f;
  }
}
