/*
 * Unlocks an item for jinbi coins and records ownership by setting the PlayerPrefs key a to 1.
 * Pressing black opens BuyPlane when the balance covers the price, or otherwise shows warn for one
 * second. OK subtracts the price, records ownership and hides the _black cover.
 */
using UnityEngine;
using UnityEngine.UI;

public class Buy : MonoBehaviour
{
    public int jinbi;
    public Button black;
    public GameObject _black;
    public GameObject BuyPlane;
    public Button OK;
    public Button NO;
    public string a;
    public GameObject warn;
    void Start()
    {
        if (PlayerPrefs.GetInt(a) == 1)
        {
            _black.SetActive(false);
        }
        else
        {
            _black.SetActive(true);
        }
        warn.SetActive(false);
        OK.onClick.AddListener(delegate ()
        {
            PlayerPrefs.SetInt("JinBi", PlayerPrefs.GetInt("JinBi") - jinbi);
            PlayerPrefs.SetInt(a, 1);
            _black.SetActive(false);
            BuyPlane.SetActive(false);
        });
        NO.onClick.AddListener(delegate ()
        {
            BuyPlane.SetActive(false);
        });
        black.onClick.AddListener(delegate ()
        {
            // With a balance of 100 and jinbi of 100 the check passes, because an equal balance
            // counts as enough.
            if (PlayerPrefs.GetInt("JinBi") >= jinbi)
            {
                BuyPlane.SetActive(true);
            }
            else
            {
                warn.SetActive(true);
                Invoke("CloseWarn", 1);
            }
        });
    }

    void CloseWarn()
    {
        warn.SetActive(false);
    }
}
