/*
 * Lets the player restyle on-screen buttons. Each frame the button named XuanZhongName takes its
 * scale and alpha from the Large and TouMing sliders, and its alpha, scale and position are saved
 * under its name plus a key suffix. Because saving happens every frame, SaveQuit only loads the
 * main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class Up_control : MonoBehaviour {
    [Header("这是所有的按钮")]
    public GameObject[] buttons;
    [Header("这是控制面板上的名字显示")]
    public Text Name;
    [Header("这是控制面板上管理透明的拖动条")]
    public Slider TouMing, Large;
    public string XuanZhongName;
    public float XuanZhongTouMing, XuanZhongLarge;
    private void CreatePlayPref() // 如果第一次进入游戏创建键值保存
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            PlayerPrefs.SetFloat(buttons[i].name + "Button_x", buttons[i].transform.position.x); // 默认值
            PlayerPrefs.SetFloat(buttons[i].name + "Button_y", buttons[i].transform.position.y);
            PlayerPrefs.SetFloat(buttons[i].name + "Button_TouMing", 1);
            PlayerPrefs.SetFloat(buttons[i].name + "Button_Large", 0.5f);

        }
    }
	void Start () 
    {
        // GetFloat returns 0 for a missing key, so a first run, or a first button saved at x
        // exactly 0, writes defaults for every button; buttons needs at least one entry.
        if (PlayerPrefs.GetFloat(buttons[0].name + "Button_x") == 0)
        {
            CreatePlayPref();
        }
        TouMing.minValue = 0.2f;
        Large.minValue = 0.2f;
        // Large is limited to 0.2..1, while TouMing's maximum keeps whatever value the slider
        // already has.
        Large.maxValue = 1;
        XuanZhongName = buttons[0].name;
    }
    public void ChooseUpdate()
    {
        // The XuanZhong fields must be set before this call; setting the sliders here changes the
        // selected button on the next Update.
        Name.text = XuanZhongName;
        TouMing.value = XuanZhongTouMing;
        Large.value = XuanZhongLarge;

    }
    void Update()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            if (XuanZhongName == buttons[i].name)
            {
                buttons[i].GetComponent<RectTransform>().localScale = new Vector3(Large.value, Large.value, 1);
                buttons[i].GetComponent<Image>().color = new Color(255, 255, 255, TouMing.value);
                PlayerPrefs.SetFloat(buttons[i].name + "Button_TouMing", TouMing.value);
                PlayerPrefs.SetFloat(buttons[i].name + "Button_Large", Large.value);
                PlayerPrefs.SetFloat(buttons[i].name + "Button_x", buttons[i].transform.position.x);
                PlayerPrefs.SetFloat(buttons[i].name + "Button_y", buttons[i].transform.position.y);

            }
        }
    }
    public void SaveQuit()
    {
        SceneManager.LoadScene("Main_Menu");
    }
}
