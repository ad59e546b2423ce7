/*
 * Applies the saved color1 and color2 choices to two sprite renderers at start; each value from 1
 * to 4 selects the sprite with that index from its set.
 */
using UnityEngine;

public class Choose_color : MonoBehaviour
{
    /*下面的贴图顺序是:红，粉，绿，蓝*/
    public Sprite _11;
    public Sprite _12;
    public Sprite _21;
    public Sprite _22;
    public Sprite _31;
    public Sprite _32;
    public Sprite _41;
    public Sprite _42;
    public SpriteRenderer _1;
    public SpriteRenderer _2;
    void Start()
    {
        // A missing key reads as 0, and any value outside 1 to 4 matches no branch, so the
        // renderer keeps the sprite it already has.
        if (PlayerPrefs.GetInt("color1") == 1)
        {
            _1.sprite = _11;
        }
        else if (PlayerPrefs.GetInt("color1") == 2)
        {
            _1.sprite = _21;
        }
        else if (PlayerPrefs.GetInt("color1") == 3)
        {
            _1.sprite = _31;
        }
        else if (PlayerPrefs.GetInt("color1") == 4)
        {
            _1.sprite = _41;
        }

        if (PlayerPrefs.GetInt("color2") == 1)
        {
            _2.sprite = _12;
        }
        else if (PlayerPrefs.GetInt("color2") == 2)
        {
            _2.sprite = _22;
        }
        else if (PlayerPrefs.GetInt("color2") == 3)
        {
            _2.sprite = _32;
        }
        else if (PlayerPrefs.GetInt("color2") == 4)
        {
            _2.sprite = _42;
        }
        //初始化颜色。
    }

}
