/*
 * Lets the player step two sprite renderers through four choices each: the left buttons count back
 * and the right buttons count forward. Every click changes a counter and calls UpdateColor.
 * UpdateColor wraps the counter into 1 to 4, picks the matching sprite and saves both counters as
 * color1 and color2, which Choose_color reads.
 */
using UnityEngine;
using UnityEngine.UI;

public class Change_color_main : MonoBehaviour
{
    public Button left1;
    public Button left2;
    public Button right1;
    public Button right2;
    /*下面的贴图顺序是:红，黄，绿，蓝*/
    public Sprite _11;
    public Sprite _12;
    public Sprite _21;//使用Sprite 类型而不是Image类型
    public Sprite _22;
    public Sprite _31;
    public Sprite _32;
    public Sprite _41;
    public Sprite _42;
    public SpriteRenderer _1;
    public SpriteRenderer _2;
    /// <summary>
    /// Both counters start at 1, but Start never calls UpdateColor, so the renderers keep their
    /// sprites until the first click.
    /// </summary>
    private int Turn2 = 1;
    private int Turn1 = 1;
    void Start()
    {
        left1.onClick.AddListener(delegate ()
        {
            Turn1--;
            UpdateColor();
        });
        left2.onClick.AddListener(delegate ()
        {
            Turn2--;
            UpdateColor();
        });
        right1.onClick.AddListener(delegate ()
        {
            Turn1++;
            UpdateColor();
        });
        right2.onClick.AddListener(delegate ()
        {
            Turn2++;
            UpdateColor();
        });
    }
    void UpdateColor()
    {
        // If Turn2 is 1 and left2 is pressed it becomes 0, which wraps to 4; if it is 4 and right2
        // is pressed it becomes 5, which wraps to 1.
        if (Turn2 <= 0)
        {
            Turn2 = 4;
        }
        else if (Turn2 > 4)
        {
            Turn2 = 1;
        }
        if (Turn1 <= 0)
        {
            Turn1 = 4;
        }
        else if (Turn1 > 4)
        {
            Turn1 = 1;
        }


        if (Turn1 == 1)
        {
            _1.sprite = _11;
        }
        else if (Turn1 == 2)
        {
            _1.sprite = _21;
        }
        else if (Turn1 == 3)
        {
            _1.sprite = _31;
        }
        else if (Turn1 == 4)
        {
            _1.sprite = _41;
        }

        if (Turn2 == 1)
        {
            _2.sprite = _12;
        }
        else if (Turn2 == 2)
        {
            _2.sprite = _22;
        }
        else if (Turn2 == 3)
        {
            _2.sprite = _32;
        }
        else if (Turn2 == 4)
        {
            _2.sprite = _42;
        }
        PlayerPrefs.SetInt("color1", Turn1);
        PlayerPrefs.SetInt("color2", Turn2);
    }
}
