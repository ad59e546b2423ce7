/*
 * Uses the CaoZuo preference to choose the control scheme: 1 shows the buttons and anything else,
 * including an unset key, shows the joystick. In both cases every entry of buttons then gets its
 * position, uniform scale (Button_Large) and alpha (Button_TouMing) back from PlayerPrefs keys
 * built from its name.
 */
using UnityEngine;
using UnityEngine.UI;
public class CaoZuo : MonoBehaviour
{
    public GameObject button;
    public GameObject YaoGan;
    public GameObject[] buttons;
    void Start()
    {
        if (PlayerPrefs.GetInt("CaoZuo") == 1)
        {
            button.SetActive(true);
            YaoGan.SetActive(false);
            SetButton();
        }
        else
        {
            button.SetActive(false);
            YaoGan.SetActive(true);
            SetButton();
        }
    }

    void SetButton()
    {
        //按钮位置根据上次游戏设置的位置决定
        for (int i = 0; i < buttons.Length; i++)
        {
            // Each key joins the object's name to a suffix, so an object named A reads AButton_x
            // and AButton_y.
            buttons[i].transform.position = new Vector2(PlayerPrefs.GetFloat(buttons[i].name + "Button_x"), PlayerPrefs.GetFloat(buttons[i].name + "Button_y"));
            buttons[i].GetComponent<RectTransform>().localScale = new Vector3(PlayerPrefs.GetFloat(buttons[i].name + "Button_Large"), PlayerPrefs.GetFloat(buttons[i].name + "Button_Large"), 1);
            buttons[i].GetComponent<Image>().color = new Color(255, 255, 255, PlayerPrefs.GetFloat(buttons[i].name + "Button_TouMing"));
        }
    }

}
