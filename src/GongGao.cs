/*
 * Fetches a notice from the web and shows it in t, or hides Plane if the download fails; btn also
 * closes the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GongGao : MonoBehaviour
{
    public Text t;
    public Button btn;
    public GameObject Plane;
    void Start()
    {
        btn.onClick.AddListener(delegate ()
        {
            Plane.SetActive(false);
        });
        StartCoroutine(GetWebData());
    }

    IEnumerator GetWebData()
    {
        WWW w = new WWW("http://www.game-data.example/zcgg.txt");
        // Yielding the request suspends the coroutine until the download finishes.
        yield return w;
        if (w.isDone && w.error == null)
        {
           
            t.text = w.text;
        }
        else
        {
            Plane.SetActive(false);
        }
    }

}
