/*
 * Drives the player character. FixedUpdate applies facing from mirror and reads A and D, Update
 * reads W and checks health, and on-screen buttons also call left and right. Jumping relies on
 * Legs calling CanJump and CanNotJump. The weapon index saved under WuQi selects one entry from
 * the parallel weapon arrays, which Cut uses for the melee animation, bullets and cooldown.
 * Trigger hits lower health, and GameOver freezes the player, spawns MuBei, removes the Legs and
 * Health_Canvas components and shows OverPlane.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[RequireComponent(typeof(Rigidbody2D))]
public class Player : MonoBehaviour
{
    [Header("基本信息")]
    public float WalkSpeed;
    public float JumpForce;
    public AnimationClip _walk;
    public AnimationClip _jump;
    public Animation _Legs;
    [Header("武器（从0开始数）")]
    public GameObject[] WuQi;
    [Header("各种子弹（非枪械空着就好）")]
    public GameObject[] ZiDans;
    [Header("枪口（非枪械空着就好）")]
    public GameObject[] QiangKous;
    [Header("是否是近战（近战打钩）")]
    public bool[] WuQiLeiXingIsJinZhan;
    [Header("是否是远程（远程打钩）")]
    public bool[] WuQiLeiXingIsYuanCheng;
    [Header("使用武器等待（冷却）时间")]
    public float[] CutReturns;
    [Header("枪械的子弹数量（非枪械空着就好）")]
    public int[] ZiDanShuLiang;
    [Header("枪械的子弹发射间隔时间（非枪械空着就好）")]
    public float[] ZiDanTime;
    [Header("近战武器（非枪械空着就好）")]
    public Animation[] WuQiAnimation;

    public Camera cam;
    public bool mirror;
    public int health = 100;
    public GameObject MuBei;
    public Rigidbody2D rig;

    private GameObject Plane;
    private bool canJump;
    private bool legsCanPlay;
    private bool onceFrame;
    private float runFrame;
    private float lastscalex;

    public bool Over;
    private bool CanCut;

    // Start is called before the first frame update
    void Start()
    {
        Over = false;
        CanCut = false;
        CloseWeapon();
        // Enables only the weapon whose index equals the saved WuQi value; a value out of range
        // leaves every weapon hidden.
        for (int index = 0; index < WuQi.Length; index++) {
            if (PlayerPrefs.GetInt("WuQi") == index) {
                WuQi[index].SetActive(true);
            }
        }
        // GameObject.Find only sees active objects, so OverPlane must start active; it is hidden
        // here and shown again by GameOver.
        Plane = GameObject.Find("OverPlane");
        Plane.SetActive(false);
        // The starting x scale is kept so facing can be flipped by negating it; FixedUpdate also
        // writes it to y.
        lastscalex = transform.localScale.x;
    }
    public void CanJump()
    {
        canJump = true;
        legsCanPlay = true;
    }
    public void CanNotJump()
    {
        canJump = false;
    }
    // Update is called once per frame
    void Update()
    {
        if (Over)
        {
            return;
        }
        if (Input.GetKey(KeyCode.W)) {
            Jump();
        }
        if (health <= 0) {
            GameOver();
        }
    }
    public void Cut() {
        // CanCut true means an attack is cooling down; CutReturn clears it after CutReturns[index]
        // seconds.
        if (!CanCut)
        {
            CanCut = true;
            for (int index = 0; index < WuQi.Length; index++)
            {
                if (PlayerPrefs.GetInt("WuQi") == index)
                {
                    if (WuQiLeiXingIsJinZhan[index])
                    {
                        WuQiAnimation[index].Play();
                    }
                    // A weapon flagged both melee and ranged does both.
                    if (WuQiLeiXingIsYuanCheng[index])
                    {
                        StartCoroutine(ZiDanHM());
                    }
                    Invoke("CutReturn",CutReturns[index]);
                }
            }
        }
    }
    private void CutReturn() {
        CanCut = false;
    }
    public void Jump()
    {
        if (canJump)
        {
            // Both flags are cleared at once so holding W gives one impulse until Legs reports
            // ground again, and walking cannot replace the jump clip or re-arm the jump in
            // mid-air.
            canJump = false;
            legsCanPlay = false;
            rig.AddForce(new Vector2(0, JumpForce));
            _Legs.clip = _jump;
            _Legs.Play();
        }
    }
    void FixedUpdate()
    {
        if (Over)
        {
            return;
        }
        if (!mirror)
        {
            this.transform.localScale = new Vector3(lastscalex, lastscalex, 1);
        }
        if (mirror)
        {
            this.transform.localScale = new Vector3(-lastscalex, lastscalex, 1);
        }
        if (Input.GetKey(KeyCode.D))
        {
            right();
        }
        if (Input.GetKey(KeyCode.A))
        {
            left();
        }
    }
    public void left()
    {
        mirror = true;
        // The speed is scaled by Time.deltaTime, which is the fixed step inside FixedUpdate; for
        // example, WalkSpeed 300 with a 0.02 step gives 6 units per second.
        rig.velocity = new Vector2(-1 * WalkSpeed * Time.deltaTime, rig.velocity.y);
        if (legsCanPlay)
        {
            _Legs.clip = _walk;
            _Legs.Play();
            // legsCanPlay is true only after CanJump, so walking on the ground re-arms the jump.
            canJump = true;
        }
    }
    public void right()
    {
        mirror = false;
        rig.velocity = new Vector2(1 * WalkSpeed * Time.deltaTime, rig.velocity.y);
        if (legsCanPlay)
        {
            _Legs.clip = _walk;
            _Legs.Play();
            canJump = true;
        }
    }
    public bool IsMirror()
    {
        return mirror;
    }
    public void OnTriggerEnter2D(Collider2D col) {
        if (col.tag == "YanJiang") {
            // YanJiang kills outright, calling GameOver at once instead of waiting for Update.
            health -= 100;
            GameOver();
        }
        if (col.tag == "Jian")
        {
            // The integer Random.Range excludes its maximum, so this costs 40 to 49; Destroy(col)
            // removes only that collider component.
            this.health -= Random.Range(40, 50);
            Destroy(col);
        }
        if (col.tag == "LianDao")
        {
            // 40 to 54 damage.
            this.health -= Random.Range(40, 55);
        }
        if (col.tag == "EnemyDao")
        {
            this.health -= Random.Range(40, 55);
        }
        if (col.tag == "ShanDian") {
            // 60 to 79 damage.
            this.health -= Random.Range(60, 80);
        }
    }
    public void GameOver() {
        // Over makes Update and FixedUpdate return early before Destroy(this) takes effect at the
        // end of the frame.
        Over = true;
        Instantiate(MuBei, new Vector3(transform.position.x, transform.position.y + 10, 0), Quaternion.identity);
        // Both lookups use GameObject.Find, so PlayerLegs and Canvas must be active objects.
        Destroy(GameObject.Find("PlayerLegs").GetComponent<Legs>());
        Destroy(GameObject.Find("Canvas").GetComponent<Health_Canvas>());
        Destroy(this);
        Plane.SetActive(true);
    }
    IEnumerator ZiDanHM() {
        int zd = 0;
        int index = 0;
        for (index = 0; index < ZiDans.Length; index++)
        {
            if (PlayerPrefs.GetInt("WuQi") == index)
            {
                break;
            }
        }
        // Fires ZiDanShuLiang[index] bullets from the muzzle, waiting ZiDanTime after each; for
        // example, 3 shots with 0.1 seconds leave at 0, 0.1 and 0.2 seconds.
        while (zd < ZiDanShuLiang[index]) {
            Instantiate(ZiDans[index], QiangKous[index].transform.position, Quaternion.identity);
            zd++;
            yield return new WaitForSeconds(ZiDanTime[index]);
        }
    }
    private void CloseWeapon() {
        for (int index = 0; index < WuQi.Length; index++) {
            WuQi[index].SetActive(false);
        }
    }
}
