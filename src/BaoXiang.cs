using UnityEngine;
using UnityEngine.UI;

public class BaoXiang : MonoBehaviour
{
    GameObject Plane;
    Text JinBi;
    int shuliang;
    public int Min;
    public int Max;
    bool opened;
    void Start()
    {
        Plane = GameObject.Find("Plane");
        JinBi = GameObject.Find("JinBi").GetComponent<Text>();
    }
    void OnTriggerEnter2D(Collider2D b)
    {
        //如果Tag是Player，删除自己
        if (b.tag == "Player" && !opened)
        {
            // opened makes sure the reward is paid only once, even if the trigger fires again
            // during the 1.5 seconds before destruction.
            opened = true;
            // The integer Range excludes Max, so Min 5 and Max 10 give 5 to 9.
            shuliang = UnityEngine.Random.Range(Min, Max);
            JinBi.text = shuliang.ToString();
            PlayerPrefs.SetInt("JinBi", PlayerPrefs.GetInt("JinBi") + shuliang);
            Plane.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
            Invoke("Over", 1.5f);
        }
    }

    void Over()
    {
        // The panel is hidden by moving it off screen rather than by deactivating it.
        Plane.GetComponent<RectTransform>().anchoredPosition = new Vector2(10000, 10000);
        Destroy(gameObject);
    }
}
