/*
 * Lets the player drag a UI control and keeps it inside the screen. Start caches the RectTransform
 * and applies the saved scale and alpha. Beginning a drag reports the control's name and saved
 * settings to Up_control on Canvas and records the pointer offset; each drag event then moves the
 * control by that offset. Every frame, Update works out the bounds from the scaled size and clamps
 * the position.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class DragUI : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    private Vector3 offset;//定义按下时图片的位置与鼠标之间的偏移量
    private RectTransform myRectT;//图片的定位
    private Vector3 initialPos;

    private float leftborder;//设置左边界
    private float rightborder;//右边界
    private float topborder;//上边界
    private float downborder;//下边界
    private float setX;
    private float setY;

    void Update()
    {
        // 设置左边界
        leftborder = myRectT.rect.width * transform.localScale.x / 2;
        // 设置右边界
        rightborder = Screen.width - myRectT.rect.width * transform.localScale.x / 2;
        // 设置上边界
        topborder = myRectT.rect.height * transform.localScale.y / 2;
        // 设置下边界
        downborder = Screen.height - myRectT.rect.height * transform.localScale.y / 2 - 150;

        // 限制图片的位置在屏幕可见范围内
        Clamp();
    }

    void Start()
    {
        myRectT = GetComponent<RectTransform>();
        initialPos = myRectT.position;
        GetComponent<RectTransform>().localScale = new Vector3(PlayerPrefs.GetFloat(name + "Button_Large"), PlayerPrefs.GetFloat(name + "Button_Large"), 1);
        GetComponent<Image>().color = new Color(255, 255, 255, PlayerPrefs.GetFloat(name + "Button_TouMing"));
    }


    // 限制图片的位置在屏幕内
    void Clamp()
    {
        setX = Mathf.Clamp(myRectT.position.x, leftborder, rightborder);
        // A control 100 units high at scale 1 on a 1080-high screen keeps y between 50 and 1080 -
        // 50 - 150 = 880. The upper limit stays 150 units below the screen height.
        setY = Mathf.Clamp(myRectT.position.y, topborder, downborder);
        myRectT.position = new Vector3(setX, setY, 0);
    }

    public void OnBeginDrag(PointerEventData eventData)//当按下鼠标时执行一次
    {
        GameObject.Find("Canvas").GetComponent<Up_control>().XuanZhongName = name;
        GameObject.Find("Canvas").GetComponent<Up_control>().XuanZhongTouMing = PlayerPrefs.GetFloat(name + "Button_TouMing");
        GameObject.Find("Canvas").GetComponent<Up_control>().XuanZhongLarge = PlayerPrefs.GetFloat(name + "Button_Large");
        //更新Letf_panel
        GameObject.Find("Canvas").GetComponent<Up_control>().ChooseUpdate();
        Vector3 globalMousePos;//定义一个向量来记录鼠标的位置
        // If the pointer can't be projected onto the rectangle's plane, the previous offset is
        // kept.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(myRectT, eventData.position, null, out globalMousePos))
        {
            // Keeping this offset stops the control from jumping to center itself under the
            // pointer when the drag starts.
            offset = myRectT.position - globalMousePos;//记录偏移量为图片的位置减去鼠标的位置
        }
    }

    public void OnDrag(PointerEventData eventData)//当拖拽时执行
    {
        PressAndMove(eventData);//图片的定位为挪动后图片的位置加偏移量
    
    }
    public void OnEndDrag(PointerEventData eventData)//当抬起鼠标时执行
    {

    }

    private void PressAndMove(PointerEventData eventData)//图片的定位
    {
        Vector3 globalMousePos;
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(myRectT, eventData.position, null, out globalMousePos))
        {
            myRectT.position = offset + globalMousePos;
        }
    }
}
