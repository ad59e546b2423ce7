/*
 * A bullet moving 0.2 units per frame the way the object named Knight faces; it is removed after 3
 * seconds or on touching anything not tagged Qiang, Player or Dun.
 */
using UnityEngine;

public class ZiDanFly : MonoBehaviour
{
    private int direction;
    void Start()
    {
        direction = (int)GameObject.Find("Knight").transform.localScale.x;
        Destroy(this.gameObject, 3);


    }
    void Update()
    {
        if (direction == -1)
        {
            // Turning 180 about y flips the local x axis, so the same forward Translate heads
            // left.
            transform.eulerAngles = new Vector3(0, 180, 0);
            transform.Translate(0.2f, 0, 0);
        }
        else
        {
            transform.Translate(0.2f, 0, 0);
        }

    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag != "Qiang" && collision.tag != "Player" && collision.tag != "Dun")
        {
            Destroy(this.gameObject, 0.02f);
        }
    }
}
