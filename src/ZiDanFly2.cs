/*
 * A spread pellet aimed by the Knight's facing with a random tilt; it moves 0.2 units per frame,
 * lives one second, and ends on its second counted hit.
 */
using UnityEngine;

public class ZiDanFly2 : MonoBehaviour
{
    private int direction;
    private float angle;
    private int hits;
    void Start()
    {
        direction = (int)GameObject.Find("Knight").transform.localScale.x;
        Destroy(this.gameObject, 1f);
        angle = Random.Range(15, -15);
        // A plus or minus 5 x scale mirrors the sprite, and negating the tilt on the left keeps
        // the spread symmetric.
        if (direction == 1)
        {
            transform.localScale = new Vector3(5, 5, 1);
            transform.eulerAngles = new Vector3(0, 0, angle);

        }
        else
        {
            transform.localScale = new Vector3(-5, 5, 1);
            transform.eulerAngles = new Vector3(0, 0, -angle);
        }
    }
    void Update()
    {
        if (direction == 1)
        {
            // Vertical drift of angle / 100 per frame follows the spread angle's sign.
            transform.Translate(0.2f, angle / 100, 0);
        }
        else
        {
            transform.Translate(-0.2f, angle / 100, 0);
        }

    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag != "Qiang" && collision.tag != "Player")
        {
            // Hits by anything but Qiang or Player count; the pellet survives the first and is
            // removed on the second.
            hits = hits + 1;
            if (hits == 2)
            {
                Destroy(this.gameObject, 0.02f);
            }
        }
    }
}
