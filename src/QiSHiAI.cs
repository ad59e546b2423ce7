/*
 * Enemy knight. It patrols Obj between _1 and _2, swapping target and facing every 4 to 6 seconds,
 * and swings its Dao animation every 1.5 to 2.5 seconds. It takes damage through ShangHai. Health
 * drives the Bar fill, and at zero it drops a chest or a tomb with even odds, then destroys Obj
 * and itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QiSHiAI : MonoBehaviour
{
    bool mirr = true;
    public Image Bar;
    public GameObject Obj;
    public GameObject MuBei;
    public GameObject BaoXiang;
    public Vector3 _1 = new Vector3(4, -40.381f, 0);
    public Vector3 _2 = new Vector3(17, -40.381f, 0);
    public Animation Dao;
    int health = 120;

    private void Start()
    {
        StartCoroutine(Change());
        StartCoroutine(Cuts());
    }
    private void Cut()
    {
        Dao.Play();
    }
    public void ShangHai(int hai) {
        health -= hai;
    }
    private void Update()
    {
        if (mirr)
        {
            // mirr true heads for _2 and false for _1, at 3 units per second.
            Obj.transform.position = Vector2.MoveTowards(Obj.transform.position,_2,Time.deltaTime * 3);
        }
        else {
            Obj.transform.position = Vector2.MoveTowards(Obj.transform.position, _1,Time.deltaTime *3);
        }
        if (health <= 0)
        {
            // The integer range gives 1 or 2, so the chest drops half the time.
            if (Random.Range(1, 3) == 1)
            {
                Instantiate(BaoXiang, new Vector3(transform.position.x, transform.position.y + 10, 0), Quaternion.identity);
            }
            else
            {
                Instantiate(MuBei, new Vector3(transform.position.x, transform.position.y + 10, 0), Quaternion.identity);
            }
            Destroy(Obj);
            // Removing this component stops Update and the coroutines, so the drop spawns only
            // once.
            Destroy(this);
        }
        // For example, 90 health fills the bar to 0.75.
        Bar.fillAmount = health / 120f;
    }
    IEnumerator Change() {
        while (true) {
            if (mirr)
            {
                mirr = false;
                Obj.transform.eulerAngles = new Vector3(transform.rotation.x, 180, transform.rotation.z);
            }
            else
            {
                mirr = true;
                Obj.transform.eulerAngles = new Vector3(transform.rotation.x, 0, transform.rotation.z);
            }
            // The integer range waits 4, 5 or 6 seconds between turns.
            yield return new WaitForSeconds(Random.Range(4, 7));
        }
    }
    IEnumerator Cuts()
    {
        while (true)
        {
            Cut();
            yield return new WaitForSeconds(Random.Range(1.5f, 2.5f));
        }
    }
}
