/*
 * Checks the menu, shop and settings scripts through button clicks, pointer handlers and
 * PlayerPrefs. It covers the main menu's first save, redeem codes, the first-time guide, the story
 * video, the scene buttons, the settings panels, the touch-control layout editor and how levels
 * apply that layout. It also covers buying and equipping weapons, the colour choice and the NPC
 * intro. Clicks go through onClick.Invoke(), which in the stub calls a copy of the listener list
 * in the order the listeners were added. Results are read back from scene names, active flags,
 * texts and saved values.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MainMenuStartWritesTheFirstSaveThenGoesToTheStageChoice()
    {
        var menu = Make<MainMenuSave>();
        menu.start = Make<Button>();
        EngineHost.Run(0.02f);

        // The first Start click writes a new save (HaveSave, Scene and GuanQia 1, WuQi 0) and
        // opens the JuQing story. With a save present, the same button goes to Choose_Scene
        // instead.
        menu.start.onClick.Invoke();
        Assert.Equal("JuQing", Scene);
        Assert.Equal(1, PlayerPrefs.GetInt("HaveSave"));
        Assert.Equal(1, PlayerPrefs.GetInt("Scene"));
        Assert.Equal(1, PlayerPrefs.GetInt("GuanQia"));
        Assert.Equal(0, PlayerPrefs.GetInt("WuQi"));

        menu.start.onClick.Invoke();
        Assert.Equal("Choose_Scene", Scene);
    }

    [Fact]
    public void RedeemCodesPayOnceAndWarnWhenUsedAgain()
    {
        var plane = Make<RectTransform>("Plane");
        var coins = Make<Text>("JinBi", plane);
        var redeem = Make<DuiHuanMa>();
        (redeem.i, redeem.a, redeem.warn) = (Make<InputField>(), Make<Button>(), new GameObject("Warn"));
        EngineHost.Run(0.02f);
        int total = 0;
        // Each code pays its reward once and the coin total adds up, but the JinBi text inside
        // Plane shows only the reward just paid. The popup closes within 3 s.
        foreach (var (code, reward) in new[] { ("原子鱼", 1000000), ("20060225", 200), ("20060805", 200), ("813", 150) })
        {
            redeem.i.text = code;
            redeem.a.onClick.Invoke();
            total += reward;
            Assert.Equal(total, PlayerPrefs.GetInt("JinBi"));
            Assert.Equal(reward.ToString(), coins.text);
            Assert.True(plane.gameObject.activeSelf);
            EngineHost.Run(3f);
            Assert.False(plane.gameObject.activeSelf);
        }

        // A code that has already been used pays nothing and shows warn for less than 1 s.
        redeem.i.text = "813";
        redeem.a.onClick.Invoke();
        Assert.Equal(total, PlayerPrefs.GetInt("JinBi"));
        Assert.True(redeem.warn.activeSelf);
        EngineHost.Run(1f);
        Assert.False(redeem.warn.activeSelf);
    }

    /// <summary>
    /// Reads the active flag of each panel, in order.
    /// </summary>
    static bool[] Shown(GameObject[] panels) => panels.Select(p => p.activeSelf).ToArray();

    [Fact]
    public void GuideShowsEachPanelForThreeSecondsOnlyTheFirstTime()
    {
        var guide = Make<Guide>();
        (guide.PP, guide.guides) = ("IsGuideJianWei", new[] { new GameObject("G1"), new GameObject("G2") });
        EngineHost.Run(0.02f);
        // Panels show one at a time for 3 s each, then none, and the PP key is saved as 1. A later
        // guide with the same key shows nothing.
        Assert.Equal(new[] { true, false }, Shown(guide.guides));
        EngineHost.Run(3f);
        Assert.Equal(new[] { false, true }, Shown(guide.guides));
        EngineHost.Run(3f);
        Assert.Equal(new[] { false, false }, Shown(guide.guides));
        Assert.Equal(1, PlayerPrefs.GetInt("IsGuideJianWei"));

        var again = Make<Guide>();
        (again.PP, again.guides) = ("IsGuideJianWei", new[] { new GameObject("G1") });
        EngineHost.Run(0.02f);
        Assert.False(again.guides[0].activeSelf);
    }

    [Fact]
    public void StoryVideoLoadsTheTutorialOnceItEnds()
    {
        var story = Make<JuQing>();
        story.v = Make<VideoPlayer>();
        // The story moves on to JiaoCheng only once isPlaying is false, which the stub's Pause
        // brings about.
        story.v.Play();
        EngineHost.Run(1f);
        Assert.Equal("", Scene);
        story.v.Pause();
        EngineHost.Run(0.02f);
        Assert.Equal("JiaoCheng", Scene);
    }

    [Fact]
    public void MenuButtonsLoadTheirScenesAndTheShopOpensOnTouch()
    {
        var menu = Make<control>();
        var level = menu.gameObject.AddComponent<controller>();
        // control and controller sit on one object; each button method loads its scene at once,
        // and the scenes are checked in turn.
        var buttons = new (Action click, string scene)[] {
            (menu.BackToMainMenu, "Main_Menu"), (menu.BackToChange_Scene, "Choose_Scene"), (menu.GoToChange_color, "Change_color"),
            (menu.GoToFanKui, "FanKui"), (menu.GoToJiaoCheng, "JiaoCheng"), (menu.GoToJianWei, "JianWei"), (menu.GoToFirstScene, "FirstScene"),
            (level.BackToMainMenu, "Main_Menu"), (level.BackToChoose_Scene, "Choose_Scene"), (level.BackToPaiHangBang, "PaiHangBang") };
        foreach (var (click, scene) in buttons)
        {
            click();
            Assert.Equal(scene, Scene);
        }
        var held = Make<controller>();
        // ReStart loads PaiHangBang a frame later and removes the controller it was called on.
        held.ReStart();
        EngineHost.Run(0.02f);
        Assert.Equal("PaiHangBang", Scene);
        Assert.True(held == null);

        // Console output is captured because the stub's OpenURL prints the address instead of
        // opening it.
        var console = new StringWriter();
        Console.SetOut(console);
        Make<GoToWeb>().Goto();
        Assert.Contains("OpenURL http://www.game-site.example", console.ToString());

        var shop = Make<Shop>();
        // The shop loads 0.5 s after the player's touch; before that, the scene is still
        // PaiHangBang from above.
        Touch(shop, "Player");
        EngineHost.Run(0.48f);
        Assert.Equal("PaiHangBang", Scene);
        EngineHost.Run(0.04f);
        Assert.Equal("Shop", Scene);
    }

    [Fact]
    public void SettingsSwitchPanelsSaveTheControlKindAndDeleteTheSave()
    {
        var settings = Make<SheZhi>("Canvas");
        (settings.MianBans, settings.mianban) = (new[] { new GameObject("Sound"), new GameObject("Control"), new GameObject("About") }, new GameObject("MianBan"));
        (settings.Warn, settings._shezhi, settings.Back) = (new GameObject("Warn"), Make<Button>(), Make<Button>());
        (settings.delete, settings.t1, settings.t2) = (Make<Button>(), Make<Toggle>(), Make<Toggle>());
        var tab = Make<Button_Change>();
        tab.BianHao = 2;
        // At start only the first panel shows, and CaoZuo is saved as 2.
        EngineHost.Run(0.02f);
        Assert.Equal(new[] { true, false, false }, Shown(settings.MianBans));
        Assert.Equal(2, PlayerPrefs.GetInt("CaoZuo"));

        settings._shezhi.onClick.Invoke();
        Assert.True(settings.mianban.activeSelf);
        // Tab number 2 shows the third panel alone.
        tab.click();
        Assert.Equal(new[] { false, false, true }, Shown(settings.MianBans));
        // With both toggles on, t1 wins: CaoZuo becomes 1 and t2 is switched off.
        settings.t1.isOn = settings.t2.isOn = true;
        EngineHost.Run(0.2f);
        Assert.Equal(1, PlayerPrefs.GetInt("CaoZuo"));
        Assert.False(settings.t2.isOn);
        settings.Back.onClick.Invoke();
        Assert.False(settings.mianban.activeSelf);

        // Delete clears the save, so the 500 coins read back as 0, and Warn shows for less than 1
        // s.
        PlayerPrefs.SetInt("JinBi", 500);
        settings.delete.onClick.Invoke();
        Assert.Equal(0, PlayerPrefs.GetInt("JinBi"));
        Assert.True(settings.Warn.activeSelf);
        EngineHost.Run(1f);
        Assert.False(settings.Warn.activeSelf);
    }

    [Fact]
    public void LayoutEditorSeedsDragsWithinTheScreenAndSavesTheSliders()
    {
        var editor = Make<Up_control>("Canvas");
        (editor.Name, editor.TouMing, editor.Large) = (Make<Text>(), Make<Slider>(), Make<Slider>());
        editor.buttons = new[] { "Left", "Jump" }.Select(n => new GameObject(n, typeof(Image), typeof(DragUI))).ToArray();
        editor.buttons[0].transform.position = new Vector3(200, 150, 0);
        editor.buttons[1].transform.position = new Vector3(1700, 150, 0);
        // Each button saves under its name plus "Button_" and one of x, y, Large and TouMing.
        float[] Saved() => new[] { "x", "y", "Large", "TouMing" }.Select(k => PlayerPrefs.GetFloat("JumpButton_" + k)).ToArray();
        EngineHost.Run(0.04f);
        // At start, Jump is saved where it stands with scale 0.5 and alpha 1, and it is shown at
        // scale 0.5.
        Assert.Equal(new[] { 1700f, 150f, 0.5f, 1f }, Saved());
        Assert.Equal(0.5f, editor.buttons[1].transform.localScale.x);

        var jump = editor.buttons[1].GetComponent<DragUI>();
        // Starting a drag selects the button, putting its name and scale into the editor. The drag
        // keeps the grab offset, 10 in x and y from the button's (1700, 150), so a pointer at
        // (1010, 460) puts it at (1000, 450).
        jump.OnBeginDrag(new PointerEventData { position = new Vector2(1710, 160) });
        Assert.Equal("Jump", editor.Name.text);
        Assert.Equal(0.5f, editor.Large.value);
        jump.OnDrag(new PointerEventData { position = new Vector2(1010, 460) });
        EngineHost.Run(0.02f);
        Assert.Equal(new Vector3(1000, 450, 0), jump.transform.position);
        // A pointer far off screen is held inside the stub's 1920 × 1080 screen at (1880, 890).
        // The scale slider sets scale 0.8, a transparency of 0.05 is raised to alpha 0.2, and all
        // four values are saved.
        jump.OnDrag(new PointerEventData { position = new Vector2(5000, 5000) });
        editor.Large.value = 0.8f;
        editor.TouMing.value = 0.05f;
        EngineHost.Run(0.04f);
        Assert.Equal(new Vector3(1880, 890, 0), jump.transform.position);
        Assert.Equal(0.8f, jump.transform.localScale.x);
        Assert.Equal(0.2f, jump.GetComponent<Image>().color.a);
        Assert.Equal(new[] { 1880f, 890f, 0.8f, 0.2f }, Saved());

        editor.SaveQuit();
        Assert.Equal("Main_Menu", Scene);
    }

    [Fact]
    public void LevelControlsFollowTheSavedKindAndLayout()
    {
        // With a saved AttackButton layout and control kind 1, the button set shows at (300, 200)
        // with scale 0.7 and alpha 0.4, and the joystick is hidden. Kind 2 shows only the
        // joystick.
        foreach (var (key, value) in new[] { ("x", 300f), ("y", 200f), ("Large", 0.7f), ("TouMing", 0.4f) })
            PlayerPrefs.SetFloat("AttackButton_" + key, value);
        PlayerPrefs.SetInt("CaoZuo", 1);
        var controls = Make<CaoZuo>();
        (controls.button, controls.YaoGan) = (new GameObject("Buttons"), new GameObject("YaoGan"));
        controls.buttons = new[] { new GameObject("Attack", typeof(Image), typeof(BaoCunButton_Poision_large)) };
        EngineHost.Run(0.02f);
        Assert.True(controls.button.activeSelf);
        Assert.False(controls.YaoGan.activeSelf);
        var attack = controls.buttons[0];
        Assert.Equal(new Vector3(300, 200, 0), attack.transform.position);
        Assert.Equal(0.7f, attack.transform.localScale.x);
        Assert.Equal(0.4f, attack.GetComponent<Image>().color.a);

        PlayerPrefs.SetInt("CaoZuo", 2);
        var joystick = Make<CaoZuo>();
        (joystick.button, joystick.YaoGan, joystick.buttons) = (new GameObject("Buttons"), new GameObject("YaoGan"), new GameObject[0]);
        EngineHost.Run(0.02f);
        Assert.False(joystick.button.activeSelf);
        Assert.True(joystick.YaoGan.activeSelf);
    }

    [Fact]
    public void ShopSellsWhatTheCoinsCoverAndEquipsWeapons()
    {
        PlayerPrefs.SetInt("JinBi", 50);
        // The item costs 100 and saves under Gun; the JinBi component keeps the coin text in step
        // with the save.
        var item = Make<Buy>();
        (item.jinbi, item.a, item.black) = (100, "Gun", Make<Button>());
        (item._black, item.BuyPlane, item.OK, item.NO) = (item.black.gameObject, new GameObject("BuyPlane"), Make<Button>(), Make<Button>());
        item.warn = new GameObject("Warn");
        var coins = Make<Text>("JinBi");
        coins.gameObject.AddComponent<JinBi>();
        var weapons = Make<UpDate_WuqiSystem>("Canvas");
        weapons.texts = new[] { Make<Text>(), Make<Text>() };
        var equip = Make<Shop_Button>();
        equip.BianHao = 1;
        EngineHost.Run(0.02f);

        // With 50 coins the buy button only warns, for under 1 s. With 150 it opens the confirm
        // panel: NO closes it, while OK takes 100, leaves 50, saves Gun = 1 and hides the buy
        // button.
        item.black.onClick.Invoke();
        Assert.True(item.warn.activeSelf);
        EngineHost.Run(1f);
        Assert.False(item.warn.activeSelf);

        PlayerPrefs.SetInt("JinBi", 150);
        item.black.onClick.Invoke();
        Assert.True(item.BuyPlane.activeSelf);
        item.NO.onClick.Invoke();
        Assert.False(item.BuyPlane.activeSelf);
        item.black.onClick.Invoke();
        item.OK.onClick.Invoke();
        EngineHost.Run(0.02f);
        Assert.Equal(50, PlayerPrefs.GetInt("JinBi"));
        Assert.Equal("50", coins.text);
        Assert.Equal(1, PlayerPrefs.GetInt("Gun"));
        Assert.False(item._black.activeSelf);

        // Equipping weapon 1 labels the first text 装备 and the second 已装备, and saves WuQi 1.
        equip.click();
        Assert.Equal(new[] { "装备", "已装备" }, weapons.texts.Select(t => t.text));
        Assert.Equal(1, PlayerPrefs.GetInt("WuQi"));

        // An item already owned (Gun = 1 from above) hides its buy button at start.
        var bought = Make<Buy>();
        (bought.a, bought._black, bought.warn) = ("Gun", new GameObject("Black"), new GameObject("Warn"));
        bought.black = bought.OK = bought.NO = Make<Button>();
        EngineHost.Run(0.02f);
        Assert.False(bought._black.activeSelf);
    }

    [Fact]
    public void ColourArrowsWrapSaveAndTheGameAppliesThem()
    {
        var picker = Make<Change_color_main>();
        (picker._11, picker._22, picker._41, picker._1, picker._2) = (new Sprite(), new Sprite(), new Sprite(), Make<SpriteRenderer>(), Make<SpriteRenderer>());
        (picker.left1, picker.left2, picker.right1, picker.right2) = (Make<Button>(), Make<Button>(), Make<Button>(), Make<Button>());
        EngineHost.Run(0.02f);
        // left1 gives colour 4 to the first part and right2 gives colour 2 to the second, both
        // saved; right1 then wraps 4 back to 1.
        picker.left1.onClick.Invoke();
        picker.right2.onClick.Invoke();
        Assert.Equal((picker._41, picker._22), (picker._1.sprite, picker._2.sprite));
        Assert.Equal((4, 2), (PlayerPrefs.GetInt("color1"), PlayerPrefs.GetInt("color2")));
        picker.right1.onClick.Invoke();
        Assert.Equal((picker._11, 1), (picker._1.sprite, PlayerPrefs.GetInt("color1")));

        // Choose_color applies the saved colours 1 and 2 to a knight's two sprites.
        var knight = Make<Choose_color>("Knight");
        (knight._11, knight._22, knight._1, knight._2) = (picker._11, picker._22, Make<SpriteRenderer>(), Make<SpriteRenderer>());
        EngineHost.Run(0.02f);
        Assert.Equal((picker._11, picker._22), (knight._1.sprite, knight._2.sprite));
    }

    [Fact]
    public void NpcIntroOpensTheBigPanelWhichCloses()
    {
        var intro = Make<NPC_JianJie>();
        intro.small = Make<Button>();
        (intro._s, intro.big) = (intro.small.gameObject, Make<Button>());
        intro._b = intro.big.gameObject;
        EngineHost.Run(0.02f);
        Assert.True(intro._s.activeSelf && !intro._b.activeSelf);
        // The small button hides itself and opens the big panel; the big button closes it again.
        intro.small.onClick.Invoke();
        Assert.True(!intro._s.activeSelf && intro._b.activeSelf);
        intro.big.onClick.Invoke();
        Assert.False(intro._b.activeSelf);
    }
}
