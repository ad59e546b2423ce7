/*
 * On the first Player contact, sets Spring to 10, plays the shrink animation and spawns BOSS at
 * this position six seconds later.
 */
using UnityEngine;

public class ChuanSongMen_spring_BOSS : MonoBehaviour
{
    //得到动画部件
    public Animation ToSmall;
    public GameObject BOSS;
    private bool triggered;//只触发一次
    void OnTriggerEnter2D(Collider2D b)
    {
        //如果Tag是Player，调用函数
        if (b.tag == "Player" && !triggered)
        {
            //传送门的红球限制在这里
            PlayerPrefs.SetInt("Spring", 10);


            triggered = true;
            //传送门缩主，并且执行其他变化
            ToSmall.Play();
            Invoke("appear", 6);
        }

    }

    void appear()
    {
        Instantiate(BOSS, transform.position, Quaternion.identity);
    }
}
