/*
 * Drives the level scripts through the host and checks what a player would see. It covers chests
 * paying coins, walking and jumping from keys, buttons and a joystick, weapons and bullets, enemy
 * patrols and deaths, the knight's health, portals and saved stage progress, doors, credits,
 * videos and timed objects. Each test builds its objects with Make or Knight and lets a first
 * short Run pass so start-up code can run. It then drives input with keys, Touch or direct calls
 * and reads state after further Runs. Deadlines are checked from both sides, just before and just
 * after, which holds because the stub's deltaTime is fixed at 0.02 s.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void ChestPaysMinToMaxLessOneOnceAndGoes()
    {
        // The coin popup is a Plane holding a JinBi text, parked far off at 10000 so the test can
        // see it move in to 0 and back out again.
        var plane = Make<RectTransform>("Plane");
        var amount = Make<Text>("JinBi", plane);
        plane.anchoredPosition = new Vector2(10000, 10000);
        var chest = Make<BaoXiang>();
        (chest.Min, chest.Max) = (5, 7);
        PlayerPrefs.SetInt("JinBi", 100);
        EngineHost.Run(0.02f);

        // An Enemy tag pays nothing; only a Player touch pays.
        Touch(chest, "Enemy");
        Assert.Equal(100, PlayerPrefs.GetInt("JinBi"));
        // Two touches still pay once. Min 5 and Max 7 give 5 or 6, with the upper bound left out,
        // and the popup text shows that amount.
        Touch(chest, "Player");
        Touch(chest, "Player");
        int paid = PlayerPrefs.GetInt("JinBi") - 100;
        Assert.InRange(paid, 5, 6);
        Assert.Equal(paid.ToString(), amount.text);
        Assert.Equal(0f, plane.anchoredPosition.x);
        // After 1.5 s the chest is gone and the popup is parked again at 10000.
        EngineHost.Run(1.5f);
        Assert.True(chest == null);
        Assert.Equal(10000f, plane.anchoredPosition.x);
    }

    [Fact]
    public void KeysAndHeldButtonsWalkAndMirrorAndWJumpsOnlyFromGround()
    {
        var knight = Knight();
        var legs = GameObject.Find("PlayerLegs").GetComponent<Legs>();
        EngineHost.Run(0.02f);
        // Holding D for two frames gives 300 × 0.02 = 6 along x with scale x 1; holding A mirrors
        // both to -6 and -1.
        EngineHost.Keys.Add(KeyCode.D);
        EngineHost.Run(0.04f);
        Assert.Equal((6f, 1f), (knight.rig.velocity.x, knight.transform.localScale.x));
        EngineHost.Keys.Clear();
        EngineHost.Keys.Add(KeyCode.A);
        EngineHost.Run(0.04f);
        Assert.Equal((-6f, -1f), (knight.rig.velocity.x, knight.transform.localScale.x));

        EngineHost.Keys.Clear();
        EngineHost.Keys.Add(KeyCode.W);
        // Legs contacts with Player or Door don't count as ground, so W leaves velocity.y at 0. A
        // Ground contact lets W jump, and since the stub's AddForce adds straight to velocity, the
        // jump reads 400.
        Touch(legs, "Player", "OnTriggerStay2D");
        Touch(legs, "Door", "OnTriggerStay2D");
        EngineHost.Run(0.02f);
        Assert.Equal(0f, knight.rig.velocity.y);
        Touch(legs, "Ground", "OnTriggerStay2D");
        EngineHost.Run(0.04f);
        Assert.Equal(400f, knight.rig.velocity.y);
        EngineHost.Keys.Clear();

        // The on-screen right and left buttons act while held, between OnPointerDown and
        // OnPointerUp, giving the same 6 and -6 as the keys; null event data is enough for them
        // here.
        var right = Make<Pc_Android_D>();
        right.Player = knight.gameObject;
        right.OnPointerDown(null);
        EngineHost.Run(0.1f);
        Assert.Equal((6f, 1f), (knight.rig.velocity.x, knight.transform.localScale.x));
        right.OnPointerUp(null);
        var left = Make<Pc_Android_A>();
        left.Player = knight.gameObject;
        left.OnPointerDown(null);
        EngineHost.Run(0.1f);
        Assert.Equal((-6f, -1f), (knight.rig.velocity.x, knight.transform.localScale.x));
    }

    [Fact]
    public void JoystickPastTwentyWalksAndTheMantleAndCameraFollow()
    {
        var knight = Knight();
        var stick = Make<YaoGanControl>();
        // The knob is the ScrollRect's content, and its Gan component moves the knight.
        stick.content = Make<RectTransform>("Knob", stick.transform);
        stick.content.sizeDelta = new Vector2(50, 50);
        stick.content.gameObject.AddComponent<Gan>().Player = knight.gameObject;
        var mantle = Make<Mantle>("Mantle", knight.transform);
        (mantle._player, mantle._offset) = (knight, 0.3f);
        mantle.transform.localPosition = new Vector3(1, 0, 0);
        var cam = Make<CameraMove>();
        cam._target = knight.transform;
        EngineHost.Run(0.02f);
        // A 15-unit drag stays under the 20-unit threshold and the knight doesn't move. A (100,
        // 100) drag is held to a knob distance of 40 and walks at 6.
        stick.OnDrag(new PointerEventData { delta = new Vector2(15, 0) });
        EngineHost.Run(0.1f);
        Assert.Equal(0f, knight.rig.velocity.x);
        stick.OnDrag(new PointerEventData { delta = new Vector2(100, 100) });
        Assert.Equal(40f, stick.content.anchoredPosition.magnitude, 3);
        EngineHost.Run(0.1f);
        Assert.Equal(6f, knight.rig.velocity.x);
        // The mantle starts at local x 1 and trails by its 0.3 offset, so it sits at 1 − 0.3 = 0.7
        // while walking.
        Assert.Equal(0.7f, mantle.transform.localPosition.x, 3);

        // With the knight moved to x = -5, 5 s is long enough for the camera to settle near -7.
        knight.transform.position = new Vector3(-5, 0, 0);
        EngineHost.Run(5f);
        Assert.InRange(cam.transform.position.x, -7.1f, -6.9f);
    }

    [Fact]
    public void MeleePlaysTheGunFiresItsCountWithCooldownAndBulletsFlyAndEnd()
    {
        var knight = Knight();
        EngineHost.Run(0.02f);
        // Weapon 0 is the sword, so Cut plays its Animation.
        knight.Cut();
        Assert.True(knight.WuQiAnimation[0].isPlaying);

        // Saving WuQi 1 switches to the gun; the 0.5 s run matches the sword's CutReturns entry.
        PlayerPrefs.SetInt("WuQi", 1);
        EngineHost.Run(0.5f);
        // left() turns the knight, so the bullets travel toward negative x, which is checked below
        // as x < -5.
        knight.left();
        EngineHost.Run(0.02f);
        knight.Cut();
        EngineHost.Run(0.02f);
        // One bullet comes out at once and the other two follow 0.1 s apart, three by 0.22 s. A
        // Cut within the gun's 1 s CutReturns adds none.
        Assert.Equal(1, Count("ZiDan(Clone)"));
        EngineHost.Run(0.2f);
        Assert.Equal(3, Count("ZiDan(Clone)"));
        knight.Cut();
        EngineHost.Run(0.3f);
        Assert.Equal(3, Count("ZiDan(Clone)"));
        var bullet = Object.FindObjectsOfType<ZiDanFly>()[0];
        Assert.True(bullet.transform.position.x < -5);

        // Qiang, Player and Dun contacts leave a bullet alone; a Wall contact removes it.
        foreach (var tag in new[] { "Qiang", "Player", "Dun" }) Touch(bullet, tag);
        EngineHost.Run(0.04f);
        Assert.True(bullet != null);
        Touch(bullet, "Wall");
        EngineHost.Run(0.04f);
        Assert.True(bullet == null);
        // More than 1 s has now passed since the first gun Cut (0.02 + 0.2 + 0.3 + 0.04 + 0.04 +
        // 0.5 = 1.1), so Cut fires again: two bullets left plus one new one gives 3.
        EngineHost.Run(0.5f);
        knight.Cut();
        EngineHost.Run(0.02f);
        Assert.Equal(3, Count("ZiDan(Clone)"));

        // A ZiDanFly2 shot leaves at most 15° off the horizontal either way, which is a z angle
        // near 0 or above 345. It heads toward negative x, survives one Enemy hit and goes after a
        // second.
        var shot = Make<ZiDanFly2>();
        EngineHost.Run(0.1f);
        float angle = shot.transform.eulerAngles.z;
        Assert.True(angle <= 15.01f || angle >= 345.99f);
        Assert.True(shot.transform.position.x < -0.7f);
        Touch(shot, "Enemy");
        EngineHost.Run(0.04f);
        Assert.True(shot != null);
        Touch(shot, "Enemy");
        EngineHost.Run(0.04f);
        Assert.True(shot == null);
    }

    /// <summary>
    /// Builds a patrolling enemy of either AI type; dynamic lets one helper set the same-named
    /// fields on both. Obj is the enemy's own object, checked for null after death, and MuBei and
    /// BaoXiang are the two possible drops.
    /// </summary>
    static dynamic Patroller<T>(string tag) where T : MonoBehaviour
    {
        dynamic ai = Make<T>(tag);
        (ai.tag, ai.Obj, ai.Bar, ai.Dao, ai.MuBei) = (tag, ai.gameObject, Make<Image>(), Make<Animation>(), EngineHost.Prefab("MuBei"));
        ai.BaoXiang = EngineHost.Prefab("BaoXiang");
        ai.transform.position = new Vector3(10, -40.381f, 0);
        return ai;
    }

    [Fact]
    public void KnightAndReaperPatrolSwingTakeDamageAndDrop()
    {
        var blade = Make<ShangHai>();
        blade.shanghai = 50;
        // 1200 frames of 0.02 s is 24 s of patrol. In that time the enemy stays between x = 4 and
        // 17, faces both ways (y angle 0 and 180) and swings its Dao.
        foreach (var ai in new[] { Patroller<QiSHiAI>("QiShi"), Patroller<DeadGodAI>("DeadGod") })
        {
            var facings = new HashSet<float>();
            for (int frame = 0; frame < 1200; frame++)
            {
                EngineHost.Run(0.02f);
                facings.Add(ai.transform.eulerAngles.y);
                Assert.InRange(ai.transform.position.x, 4f, 17f);
            }
            Assert.Equal(new HashSet<float> { 0f, 180f }, facings);
            Assert.True(ai.Dao.isPlaying);

            // A blade set to 50 must leave between 61 and 80 of 120 on the bar, a loss of 40 to
            // 59. A further 100 kills the enemy: Obj becomes null and the bar reads 0.
            Touch(blade, ai.gameObject);
            EngineHost.Run(0.02f);
            Assert.InRange(ai.Bar.fillAmount, 61 / 120f, 80 / 120f);
            ai.ShangHai(100);
            EngineHost.Run(0.02f);
            Assert.True(ai.Obj == null);
            Assert.Equal(0f, ai.Bar.fillAmount);
        }
        // Each death leaves one drop, a tombstone or a chest, so two in all.
        Assert.Equal(2, Count("MuBei(Clone)") + Count("BaoXiang(Clone)"));
    }

    [Fact]
    public void ArcherAimsDrawsShootsAndDrops()
    {
        // The archer finds its target by the name Knight. With the target up and to the right at
        // (10, 10), the body faces right with scale x 1 and the bow points at 45°.
        var target = Make<Transform>("Knight");
        target.position = new Vector3(10, 10, 0);
        var archer = Make<GongjianshouAI>();
        (archer.tag, archer.i, archer.Bar, archer.cu) = ("GongJianShou", archer.gameObject, Make<Image>(), new GameObject("Body"));
        archer.gong = Make<SpriteRenderer>().gameObject;
        (archer.idle, archer.ready) = (new Sprite(), new Sprite());
        archer.jian = EngineHost.Prefab("Jian", typeof(JianMove));
        archer.jian.GetComponent<JianMove>().a = archer.jian;
        (archer.MuBei, archer.BaoXiang) = (EngineHost.Prefab("MuBei"), EngineHost.Prefab("BaoXiang"));
        EngineHost.Run(0.02f);
        Assert.Equal(1f, archer.cu.transform.localScale.x);
        Assert.Equal(45f, archer.gong.transform.eulerAngles.z, 2);

        // The bow must show the ready sprite on some frame before the first arrow appears.
        bool drew = false;
        while (Count("Jian(Clone)") == 0)
        {
            EngineHost.Run(0.02f);
            drew |= archer.gong.GetComponent<SpriteRenderer>().sprite == archer.ready;
        }
        Assert.True(drew);
        var arrow = Object.FindObjectsOfType<JianMove>()[0];
        // The arrow follows the 45° line, so x equals y after 1 s, and it is gone about 7 s after
        // it was first seen.
        EngineHost.Run(1f);
        Assert.Equal(arrow.transform.position.x, arrow.transform.position.y, 2);
        EngineHost.Run(6.04f);
        Assert.True(arrow == null);

        // With the target moved left, the archer flips to scale x -1. A ZiDan touch and the 50
        // blade together take 41 to 60 of its 90, and a further 90 kills it with one drop.
        target.position = new Vector3(-10, 0, 0);
        Touch(archer, "ZiDan");
        var blade = Make<ShangHai>();
        blade.shanghai = 50;
        Touch(blade, archer.gameObject);
        EngineHost.Run(0.02f);
        Assert.Equal(-1f, archer.cu.transform.localScale.x);
        Assert.InRange(archer.Bar.fillAmount, 30 / 90f, 49 / 90f);
        archer.ShangHai(90);
        EngineHost.Run(0.02f);
        Assert.True(archer == null);
        Assert.Equal(1, Count("MuBei(Clone)") + Count("BaoXiang(Clone)"));
    }

    [Fact]
    public void WitchMarksTheKnightsSpotAndStrikesItLater()
    {
        var target = Make<Transform>("Knight");
        // Once the warning mark shows, it sits one unit below the knight: (3, 1) for a knight at
        // (3, 2).
        target.position = new Vector3(3, 2, 0);
        var witch = Make<WitchAI>();
        var thunder = witch.gameObject.AddComponent<AudioSource>();
        (witch.Bar, witch.Player) = (Make<Image>(), target.gameObject);
        (witch.Tishi, witch.ShanDian) = (new GameObject("Tishi"), new GameObject("ShanDian"));
        (witch.tishi, witch.FaZhang) = (Make<Animation>(), Make<Animation>());
        EngineHost.Run(0.02f);
        Assert.Equal(1f, witch.transform.localScale.x);
        // 35 damage halves the bar, as checked below.
        witch.ShangHai(35);
        while (!witch.Tishi.activeSelf) EngineHost.Run(0.02f);
        Assert.Equal(new Vector3(3, 1, 0), witch.Tishi.transform.position);
        Assert.Equal(0.5f, witch.Bar.fillAmount);
        // Moving the knight doesn't move the strike. After 1.5 s the lightning stands on the
        // marked (3, 1), the mark is hidden, the thunder AudioSource plays and the witch has
        // turned to face left.
        target.position = new Vector3(-8, 2, 0);
        EngineHost.Run(1.5f);
        Assert.True(witch.ShanDian.activeSelf && !witch.Tishi.activeSelf && thunder.isPlaying);
        Assert.Equal(new Vector3(3, 1, 0), witch.ShanDian.transform.position);
        Assert.Equal(-1f, witch.transform.localScale.x);
    }

    [Fact]
    public void HitsLowerHealthAndZeroEndsTheGame()
    {
        var knight = Knight();
        var canvas = GameObject.Find("Canvas").GetComponent<Health_Canvas>();
        var plane = GameObject.Find("OverPlane");
        EngineHost.Run(0.02f);
        Assert.False(plane.activeSelf);
        // An arrow (tag Jian) leaves the knight at 51 to 60 and has its collider removed. The bar
        // then shows health / 100 and the text shows the number.
        var arrow = new GameObject("Arrow") { tag = "Jian" };
        Touch(knight, arrow);
        EngineHost.Run(0.02f);
        Assert.InRange(knight.health, 51, 60);
        Assert.Null(arrow.GetComponent<Collider2D>());
        Assert.Equal(knight.health / 100f, canvas.bar.fillAmount);
        Assert.Equal(knight.health.ToString(), canvas.health_.text);
        // LianDao and EnemyDao each take 40 to 59, and ShanDian takes 60 to 79. At most 60 remains
        // before these hits, so health is at most -20 after EnemyDao, and the ShanDian check
        // expects health to keep falling below 0.
        foreach (var (tag, least) in new[] { ("LianDao", 40), ("EnemyDao", 40), ("ShanDian", 60) })
        {
            int before = knight.health;
            Touch(knight, tag);
            Assert.InRange(before - knight.health, least, least + 19);
        }
        // At zero the knight is destroyed, OverPlane shows and one tombstone is left. The Legs
        // script is gone from PlayerLegs, which can still be found, and Health_Canvas is gone too.
        EngineHost.Run(0.04f);
        Assert.True(knight == null);
        Assert.True(plane.activeSelf);
        Assert.Equal(1, Count("MuBei(Clone)"));
        Assert.Null(GameObject.Find("PlayerLegs").GetComponent<Legs>());
        Assert.Null(canvas.GetComponent<Health_Canvas>());
    }

    [Fact]
    public void PortalSavesTheStageAndTheLoaderOpensIt()
    {
        // The portal numbered spring_5 for the spring world loads about 1 s after the player's
        // touch, not yet at 0.98 s and done by 1.02 s. It opens the LoadScene scene after saving
        // Spring = 4 and Scene = spring_5.
        var portal = Make<传送门>();
        (portal.bianhao, portal.GuanQia) = ("spring_5", "spring");
        EngineHost.Run(0.02f);
        Touch(portal, "Player");
        EngineHost.Run(0.98f);
        Assert.Equal("", Scene);
        EngineHost.Run(0.04f);
        Assert.Equal("LoadScene", Scene);
        Assert.Equal((4, "spring_5"), (PlayerPrefs.GetInt("Spring"), PlayerPrefs.GetString("Scene")));

        // The loader reports progress on the Slider found by the name Slider: just under half
        // after 1 s, then 1 with the saved spring_5 open after 2.1 s.
        var bar = Make<Slider>("Slider");
        Make<异步加载>();
        EngineHost.Run(1f);
        Assert.InRange(bar.value, 0.45f, 0.5f);
        EngineHost.Run(1.1f);
        Assert.Equal((1f, "spring_5"), (bar.value, Scene));
    }

    [Fact]
    public void WorldPortalsResumeRewardClearedWorldsOnceAndTheBossArrives()
    {
        // A world portal reads the world's saved count and opens the next stage. No save gives
        // winter_1 and leaves Winter at 0, Winter 6 gives winter_7, and Spring 4 gives spring_5.
        传送门加载存档 World(string world)
        {
            var w = Make<传送门加载存档>();
            (w.GuanQia, w.use, w.small, w.i, w.BaoXiang) = (world, true, Make<Animation>(), new GameObject("Spot"), EngineHost.Prefab("BaoXiang"));
            return w;
        }
        Touch(World("winter"), "Player");
        EngineHost.Run(1f);
        Assert.Equal(("winter_1", 0), (Scene, PlayerPrefs.GetInt("Winter")));
        PlayerPrefs.SetInt("Winter", 6);
        Touch(World("winter"), "Player");
        EngineHost.Run(1f);
        Assert.Equal("winter_7", Scene);
        PlayerPrefs.SetInt("Spring", 4);
        var spring = World("spring");
        EngineHost.Run(0.02f);
        Touch(spring, "Player");
        EngineHost.Run(1f);
        Assert.Equal("spring_5", Scene);

        // The boss portal sets Spring to 10, plays ToSmall, and brings in the BOSS prefab after 6
        // s, not at 5.98 s.
        var boss = Make<ChuanSongMen_spring_BOSS>();
        (boss.ToSmall, boss.BOSS) = (Make<Animation>(), EngineHost.Prefab("BOSS"));
        Touch(boss, "Player");
        Assert.Equal(10, PlayerPrefs.GetInt("Spring"));
        Assert.True(boss.ToSmall.isPlaying);
        EngineHost.Run(5.98f);
        Assert.Equal(0, Count("BOSS(Clone)"));
        EngineHost.Run(0.04f);
        Assert.Equal(1, Count("BOSS(Clone)"));

        // With Spring at 10, a world portal drops one chest. A second one with use true is
        // destroyed without a second chest, and one with use false stays, so two of these portals
        // remain; they are counted by the type name that Make gives them.
        var cleared = World("spring");
        EngineHost.Run(0.02f);
        Assert.Equal(1, Count("BaoXiang(Clone)"));
        var later = World("spring");
        World("spring").use = false;
        EngineHost.Run(0.04f);
        Assert.True(later == null);
        Assert.Equal((1, 2), (Count("BaoXiang(Clone)"), Count("传送门加载存档")));
    }

    [Fact]
    public void DoorOpensOnceThreeNpcsAreGoneAndProgressShowsTheStage()
    {
        // The door object stays hidden until all three NPC objects are destroyed; two gone isn't
        // enough.
        var door = Make<NpcDie>();
        (door._1, door._2, door._3, door.men) = (new GameObject("1"), new GameObject("2"), new GameObject("3"), new GameObject("Door"));
        PlayerPrefs.SetInt("Spring", 4);
        var progress = Make<Jindu>();
        (progress.GuanQia, progress.i, progress.text) = ("Spring", 10, Make<Text>());
        EngineHost.Run(0.02f);
        Assert.Equal("关卡进度：4/10", progress.text.text);
        Object.Destroy(door._1);
        Object.Destroy(door._2);
        EngineHost.Run(0.04f);
        Assert.False(door.men.activeSelf);
        Object.Destroy(door._3);
        EngineHost.Run(0.04f);
        Assert.True(door.men.activeSelf);
    }

    [Fact]
    public void CreditsRiseThenTheMenuAndEndVideosLoadTheStageChoice()
    {
        // The credits rise to y = 31.5 after 1 s. Main_Menu opens once 128 s have passed, between
        // 128 and 128.02 s.
        var credits = Make<EndMove>();
        EngineHost.Run(1f);
        Assert.Equal(31.5f, credits.transform.position.y, 2);
        EngineHost.Run(127f);
        Assert.Equal("", Scene);
        EngineHost.Run(0.02f);
        Assert.Equal("Main_Menu", Scene);

        // A Reset mid-test gives each part a clean scene and clean saves, as the constructor does.
        EngineHost.Reset();
        var end = Make<EndImage>();
        (end.Logo, end.v) = (Make<Image>(), new GameObject("Video", typeof(RectTransform), typeof(VideoPlayer)).GetComponent<VideoPlayer>());
        // The logo fades in from alpha 0 and is halfway at 1 s; the video plays by 2.1 s and
        // Choose_Scene opens by 7.1 s.
        end.Logo.color = new Color(1, 1, 1, 0);
        Touch(end, "Player");
        EngineHost.Run(1f);
        Assert.Equal(0.5f, end.Logo.color.a, 2);
        EngineHost.Run(1.1f);
        Assert.True(end.v.isPlaying);
        EngineHost.Run(5f);
        Assert.Equal("Choose_Scene", Scene);

        EngineHost.Reset();
        // The memorial looks up its video object named v. That object is hidden at start and shown
        // on the player's touch; the video plays by 0.22 s and Choose_Scene opens by about 4.4 s.
        var video = Make<VideoPlayer>("v");
        var memorial = Make<JiNianBei_video>();
        EngineHost.Run(0.02f);
        Assert.False(video.gameObject.activeSelf);
        Touch(memorial, "Player");
        Assert.True(video.gameObject.activeSelf);
        EngineHost.Run(0.22f);
        Assert.True(video.isPlaying);
        EngineHost.Run(4.2f);
        Assert.Equal("Choose_Scene", Scene);
    }

    [Fact]
    public void WindmillTurnsAndTimedObjectsGo()
    {
        // At 90° per second the z angle is at least 90 × 1.48 = 133.2 after 1.48 s. The 1.5 s
        // timed object is still there then and gone by 1.52 s.
        var mill = Make<WindMill>();
        mill._Speed = 90;
        var timed = Make<DestoryByTime>();
        timed.time = 1.5f;
        EngineHost.Run(1.48f);
        Assert.True(timed != null);
        Assert.True(mill.transform.eulerAngles.z >= 90 * 1.48f);
        EngineHost.Run(0.04f);
        Assert.True(timed == null);
    }
}
