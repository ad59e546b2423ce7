/*
 * Labels shop entries by the equipped index saved under WuQi; XuanZe resets every label, marks
 * index A, which must lie within texts, and saves it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpDate_WuqiSystem : MonoBehaviour
{
    [Header("这些是在每个购买的Button上的Text")]
    public Text[] texts;
    private void Start()
    {
        for (int i = 0; i < texts.Length; i++)
        {
            // An unsaved key reads as 0, so entry 0 starts out equipped.
            if (PlayerPrefs.GetInt("WuQi") == i)
            {
                UpDate();
                texts[i].text = "已装备";
            }
        }
    }
    private void UpDate()
    {
        for (int i = 0; i < texts.Length; i++)
        {
                texts[i].text = "装备";
        }
    }
    public void XuanZe(int A)
    {
        UpDate();
        texts[A].text = "已装备";
        PlayerPrefs.SetInt("WuQi", A);
    }
}
