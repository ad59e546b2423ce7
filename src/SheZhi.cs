/*
 * Runs a settings screen. Start hides the panel and the warning, wires the three buttons, sets
 * toggle t1 from the saved "CaoZuo" preference, then starts a loop that keeps that preference and
 * t2 matched to t1. Change picks which of the MianBans sub-panels is visible. Delete erases all
 * saved preferences and shows the warning for one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SheZhi : MonoBehaviour
{

    public GameObject[] MianBans;
    public GameObject mianban;
    public GameObject Warn;
    public Button _shezhi;
    public Button Back;
    public Button delete;
    public Toggle t1;
    public Toggle t2;
    public int XuanZhong;

    // Start is called before the first frame update
    void Start()
    {
        Switch();
        mianban.SetActive(false);
        Warn.SetActive(false);
        _shezhi.onClick.AddListener(On);
        Back.onClick.AddListener(Off);
        delete.onClick.AddListener(Delete);
        // Any stored value other than 1 leaves t1 off, including the 0 that GetInt returns when
        // the key is missing.
        if (PlayerPrefs.GetInt("CaoZuo") == 1)
        {
            t1.isOn = true;
        }
        else
        {
            t1.isOn = false;
        }

        StartCoroutine(CaoZuo());  
    }
    IEnumerator CaoZuo()
    {
        print("OK");
        // Every 0.2 seconds this saves 1 when t1 is on and 2 when it is off, and sets t2 to the
        // opposite of t1, so changes made directly to t2 are overwritten.
        while (true)
        {
            if (t1.isOn)
            {
                PlayerPrefs.SetInt("CaoZuo", 1);
                t2.isOn = false;
            }
            else
            {
                PlayerPrefs.SetInt("CaoZuo", 2);
                t2.isOn = true;
            }
            yield return new WaitForSeconds(0.2f);
        }
    }
    private void Stop()
    {
        Warn.SetActive(false);
    }
    public void Change(int a)
    {
        XuanZhong = a;
        Switch();
    }
    private void Switch()
    {
        for (int i = 0; i < MianBans.Length; i++)
        {
            // Only the sub-panel at index XuanZhong stays active; an index outside the array hides
            // them all.
            if (XuanZhong == i)
            {
                MianBans[i].SetActive(true);
            }
            else
            {
                MianBans[i].SetActive(false);
            }
        }
    }
    private void On()
    {
        mianban.SetActive(true);
    }
    private void Off()
    {
        mianban.SetActive(false);
    }
    private void Delete()
    {
        PlayerPrefs.DeleteAll();
        Warn.SetActive(true);
        // Invoke finds Stop by its name, so renaming Stop would leave the warning showing. The
        // polling loop writes "CaoZuo" back again within 0.2 seconds of the wipe.
        Invoke("Stop", 1);

    }
    
}
