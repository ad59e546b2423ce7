/*
 * Trigger on the player's feet: touching anything not tagged Player or Door lets the Player jump,
 * and leaving such a collider takes that away.
 */
using UnityEngine;

public class Legs : MonoBehaviour
{
    public GameObject player;
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag  != "Player" && col.tag != "Door")
        {
            player.GetComponent<Player>().CanJump();
        }
    }
    void OnTriggerExit2D(Collider2D col) {
        if (col.tag  != "Player" && col.tag != "Door")
        {
            player.GetComponent<Player>().CanNotJump();
        }
    }
}
