/*
 * Forwards this button's BianHao to SheZhi.Change on the object named Canvas.
 */
using UnityEngine;

public class Button_Change : MonoBehaviour
{
    public int BianHao;
    public void click()
    {

        GameObject.Find("Canvas").GetComponent<SheZhi>().Change(BianHao);
    }
}
