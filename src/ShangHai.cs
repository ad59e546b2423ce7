/*
 * Damages anything entering this trigger whose tag is one of three, calling that object's ShangHai
 * with a random amount.
 */
using UnityEngine;

public class ShangHai : MonoBehaviour
{
    public int shanghai;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "QiShi")
        {
            // Integer Random.Range excludes its upper bound, so shanghai 30 gives a value from 20
            // to 39.
            collision.GetComponent<QiSHiAI>().ShangHai(Random.Range(shanghai - 10, shanghai + 10));
        }
        if (collision.tag == "GongJianShou")
        {
            collision.GetComponent<GongjianshouAI>().ShangHai(Random.Range(shanghai - 10, shanghai + 10));
        }
        if (collision.tag == "DeadGod")
        {
            collision.GetComponent<DeadGodAI>().ShangHai(Random.Range(shanghai - 10, shanghai + 10));
        }
    }
}
