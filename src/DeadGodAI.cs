/*
 * Drives a boss that walks Obj between the points _1 and _2, using two endless coroutines to turn
 * around and to swing its blade. ShangHai lowers HP. Update moves Obj toward the current end
 * point, mirrors HP onto the fill bar, and at zero HP spawns a drop ten units up and destroys Obj
 * and this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DeadGodAI : MonoBehaviour
{
    public Image Bar;
    public GameObject Obj;
    public GameObject MuBei;
    public GameObject BaoXiang;

    bool youbian = true;//向右
    int HP = 120;//是HP

    public Animation Dao;//砍
    public Vector3 _1 = new Vector3(4, -40.381f, 0); //左边界
    public Vector3 _2 = new Vector3(17, -40.381f, 0);//右边界




    void Start()
    {
        StartCoroutine(Change());
        StartCoroutine(KanDao());

    }

    IEnumerator Change()//翻面
    {
        while (true)
        {
            // The first pass runs at once and flips the starting rightward state, so the boss
            // begins by heading toward _1.
            if (youbian == true)
            {
                youbian = false;
                Obj.transform.eulerAngles = new Vector3(transform.eulerAngles.x, 180, transform.eulerAngles.z);
            }
            else
            {
                youbian = true;
                Obj.transform.eulerAngles = new Vector3(transform.eulerAngles.x, 0, transform.eulerAngles.z);
            }
            // Integer arguments give a wait of 9, 10 or 11 seconds, because the upper bound is
            // excluded.
            yield return new WaitForSeconds(Random.Range(9, 12));
        }
    }
    IEnumerator KanDao()
    {
        while (true)
        {
            Cut();

            yield return new WaitForSeconds(Random.Range(3.5f, 4.5f));
        }
    }

    void Cut()//砍
    {
        Dao.Play();
    }
    public void ShangHai(int a)
    {
        HP -= a;
    }

    void Update()
    {
        if (youbian == true)
        {
            Obj.transform.position = Vector2.MoveTowards(Obj.transform.position, _2, Time.deltaTime * 2.5f);
        }
        else
        {
            Obj.transform.position = Vector2.MoveTowards(Obj.transform.position, _1, Time.deltaTime * 2.5f);
        }

        if (HP <= 0)
        {

            // Integer Random.Range returns 1 to 9, so a chest has a one-in-nine chance; otherwise
            // a tombstone appears.
            if (Random.Range(1, 10) == 1)
            {

                Instantiate(BaoXiang, new Vector3(transform.position.x, transform.position.y + 10, 0), Quaternion.identity);
            }
            else
            {
                Instantiate(MuBei, new Vector3(transform.position.x, transform.position.y + 10, 0), Quaternion.identity);
            }
            Destroy(Obj);
            Destroy(this);
        }
        // HP 90 gives 90 / 120 = 0.75; the float divisor keeps this from becoming integer
        // division.
        Bar.fillAmount = HP / 120f;
    }
}
