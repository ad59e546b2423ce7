/*
 * On-screen right button: while it is pressed, a coroutine calls Player.right about every 0.01
 * seconds until the pointer lifts.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;

public class Pc_Android_D: MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public GameObject Player;
    bool released = false;
    public void OnPointerDown(PointerEventData eventData)
    {
        released = false;
        StartCoroutine(SD());
    }
    IEnumerator SD()
    {
        // do-while runs once even for a quick tap; each press starts its own coroutine.
        do
        {
            Player.GetComponent<Player>().right();
            yield return new WaitForSeconds(0.01f);
        } while (released == false);
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        released = true;
    }
}
