/*
 * An enemy that faces the player, shows its health on Bar, and loops a lightning attack: a warning
 * marker appears one unit below the player, then lightning strikes where the marker was.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class WitchAI : MonoBehaviour
{
    private int health = 70;
    public Image Bar;
    public GameObject Tishi, ShanDian, Player;
    public Animation tishi, FaZhang;
    public AudioSource Lei;
    // Use this for initialization  
    void Start()
    {
        Tishi.SetActive(false);
        ShanDian.SetActive(false);
        Lei = GetComponent<AudioSource>();
        StartCoroutine(TouShe());
    }

    IEnumerator TouShe()
    {
        while (true)
        {
            ShanDian.SetActive(false);
            // The 5.5f makes this the float overload, so the wait is 4 to 5.5 seconds and a full
            // cycle lasts about 6.2 to 7.7 seconds.
            yield return new WaitForSeconds(Random.Range(4, 5.5f));
            Tishi.SetActive(true);
            FaZhang.Play();
            Tishi.transform.position = new Vector2(Player.transform.position.x, Player.transform.position.y - 1);
            tishi.Play();
            yield return new WaitForSeconds(1.5f);
            Lei.Play();
            Lei.time = 0.9f;
            Tishi.SetActive(false);
            ShanDian.SetActive(true);
            // Uses the marker position taken 1.5 seconds earlier, so the strike lands where the
            // player stood at warning time.
            ShanDian.transform.position = Tishi.transform.position;
            yield return new WaitForSeconds(0.7f);
        }
    }
    public void ShangHai(int A)
    {
        health = health - A;
    }
    // Update is called once per frame  
    void Update()
    {

        if (Player.transform.position.x > transform.position.x)
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }
        // Health starts at 70, so 35 health fills half the bar.
        Bar.fillAmount = health / 70f;

    }
}
