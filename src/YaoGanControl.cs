/*
 * A ScrollRect used as a joystick: after each drag the content's anchored position is held within
 * a radius of 0.8 times the content's width.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class YaoGanControl : ScrollRect
{
    //操作控件的最大半径值
    private float _mRadius = 0;
    //控件移动的极限系数
    private const float Dis = 0.8f;
    protected override void Start()
    {
        base.Start();
        //获取操作杆内层的宽度
        _mRadius = content.sizeDelta.x * Dis;
    }

    public override void OnDrag(PointerEventData eventData)
    {
        base.OnDrag(eventData);
        var contentPostion = this.content.anchoredPosition;
        if (contentPostion.magnitude > _mRadius)
        {
            // Keeps the direction and cuts the length: with radius 80, (60, 80) of length 100
            // becomes (48, 64).
            contentPostion = contentPostion.normalized * _mRadius;
            SetContentAnchoredPosition(contentPostion);
        }
    }
}
