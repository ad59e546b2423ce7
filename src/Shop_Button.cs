/*
 * On click, hands BianHao to XuanZe on the UpDate_WuqiSystem of the object named Canvas, which
 * marks and saves that entry.
 */
using UnityEngine;

public class Shop_Button : MonoBehaviour
{
    [Header("上面是编号从0开始")]
    public int BianHao;

    public void click()
    {
        GameObject.Find("Canvas").GetComponent<UpDate_WuqiSystem>().XuanZe(BianHao);
    }
}
