/*
 * Runs the game's network-facing scripts against a local web server, which serves the www folder
 * and a leaderboard, and a local mail server, both created anew for each test. Each test sets
 * PlayerPrefs, builds scene objects, advances simulated time with EngineHost.Run, then checks UI
 * text, the current scene, leaderboard JSON or captured mail. The constructor lets a TLS
 * certificate pass only when its hash equals the mail server's thumbprint. Dispose stops both
 * servers and writes the version file back to v1.0, since some tests change that file.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Servers;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs that talk to the servers, whose stand-ins run for each test.
public class NetworkTests : GameTest, IDisposable
{
    /// <summary>
    /// Shared by every test, so a test that writes zcbbh.txt here changes what later tests read
    /// unless Dispose restores it.
    /// </summary>
    static readonly string www = Path.Combine(AppContext.BaseDirectory, "www");
    /// <summary>
    /// Not readonly because tests dispose it to cut the connection and may assign a new server to
    /// bring it back.
    /// </summary>
    WebServer web = new WebServer(www);
    readonly MailServer mail = new MailServer();

    /// <summary>
    /// The callback is process-wide, so each test instance replaces it with one bound to its own
    /// mail server's certificate.
    /// </summary>
    public NetworkTests() => ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) =>
        certificate.GetCertHashString() == mail.Certificate.Thumbprint;

    public void Dispose()
    {
        web?.Dispose();
        mail.Dispose();
        // VersionCheckUpToDate expects v1.0 here, and the update tests overwrite this file.
        File.WriteAllText(Path.Combine(www, "zcbbh.txt"), "v1.0");
    }

    /// <summary>
    /// Queries the board directly with the same request path and returns raw JSON that tests search
    /// for name and score pairs.
    /// </summary>
    string Board => web.Board.Answer("/lb/code/json/0/100");

    // The subject and the body of a mail as text.
    static string Read(string message)
    {
        // Takes the base64 payload of a UTF-8 "B" encoded-word subject; if nothing matches, the
        // group value is empty.
        string subject = Regex.Match(message, @"Subject: =\?utf-8\?B\?(.*)\?=").Groups[1].Value;
        // The body begins at the first blank line; removing newlines joins wrapped base64 lines,
        // e.g. "\n\nQUJD\nREVG" becomes "QUJDREVG".
        string body = message.Substring(message.IndexOf("\n\n")).Replace("\n", "");
        return Encoding.UTF8.GetString(Convert.FromBase64String(subject)) + "\n" + Encoding.UTF8.GetString(Convert.FromBase64String(body));
    }

    // A start with a saved name: the version check begins at once.
    static BanBen Checking()
    {
        // A saved name skips name entry, so Build goes straight to the version check.
        PlayerPrefs.SetInt("IsHaveName", 1);
        return FirstScene.Build().Item1;
    }

    [Fact]
    public void FirstStartRegistersANewNameAndStartsTheVersionCheck()
    {
        var (banBen, enterName) = FirstScene.Build();
        EngineHost.Run(0.02f);
        // Before input, the field holds a generated default name matching this pattern.
        Assert.Matches("^用户[0-9]+$", enterName.i.text);
        // A name of only whitespace is rejected with the warning.
        enterName.i.text = " ";
        enterName.button.onClick.Invoke();
        Assert.True(enterName.Warn.activeSelf);
        enterName.i.text = "骑士 1";
        enterName.button.onClick.Invoke();
        EngineHost.Run(0.1f);
        Assert.Equal("骑士 1", PlayerPrefs.GetString("userName"));
        Assert.Equal(1, PlayerPrefs.GetInt("IsHaveName"));
        // Registering adds the name to the board with score 0.
        Assert.Contains("{\"name\":\"骑士 1\",\"score\":\"0\"}", Board);
        Assert.False(enterName.gameObject.activeSelf);
        Assert.Equal("服务器连接成功！", banBen.zhuangtai.text);
    }

    [Fact]
    public void ANameOnTheBoardAsksToLogInOrRegister()
    {
        // The name goes on the board before 100 other zero-score entries, and the duplicate check
        // still finds it.
        web.Board.Answer("/lb/code/add/骑士/50");
        for (int n = 0; n < 100; n++) web.Board.Answer($"/lb/code/add/{n}/0");
        var (banBen, enterName) = FirstScene.Build();
        EngineHost.Run(0.02f);
        enterName.i.text = "骑士";
        enterName.button.onClick.Invoke();
        EngineHost.Run(0.1f);
        Assert.True(enterName.Warn.activeInHierarchy);
        Assert.StartsWith("已有此账号！", GameObject.Find("WarnText").GetComponent<Text>().text);
        // Choosing to register another name only closes the warning.
        enterName.Regist.onClick.Invoke();
        Assert.False(enterName.Warn.activeSelf);

        enterName.button.onClick.Invoke();
        EngineHost.Run(0.1f);
        // Logging in accepts the existing name and closes name entry.
        enterName.Login.onClick.Invoke();
        EngineHost.Run(0.1f);
        Assert.Equal("骑士", PlayerPrefs.GetString("userName"));
        Assert.False(enterName.gameObject.activeSelf);
        Assert.Equal("服务器连接成功！", banBen.zhuangtai.text);
    }

    [Fact]
    public void VersionCheckUpToDateFadesTheLogoAndOpensTheGuide()
    {
        PlayerPrefs.SetInt("IsHaveName", 1);
        var (banBen, enterName) = FirstScene.Build();
        // After 0.5 s the logo animation is playing and the background is still fully opaque.
        EngineHost.Run(0.5f);
        Assert.False(enterName.gameObject.activeSelf);
        Assert.True(banBen.yuanziyu.isPlaying);
        Assert.Equal("服务器连接成功！", banBen.zhuangtai.text);
        Assert.Equal("v1.0", banBen.BanBenHao.text);
        Assert.Equal(1f, banBen.back.color.a);
        EngineHost.Run(1f);
        // About halfway through the fade at 1.5 s, and the scene has not changed yet.
        Assert.InRange(banBen.back.color.a, 0.45f, 0.55f);
        Assert.Equal("", Scene);
        EngineHost.Run(0.6f);
        Assert.Equal("JianWei", Scene);

        // With the guide flag set, Go goes to Main_Menu instead of the guide scene.
        PlayerPrefs.SetInt("IsGuideJianWei", 1);
        banBen.Go();
        Assert.Equal("Main_Menu", Scene);
    }

    [Fact]
    public void NewerVersionOffersTheUpdateAndV0ShowsMaintenance()
    {
        // A server version newer than the game's opens the update panel.
        File.WriteAllText(Path.Combine(www, "zcbbh.txt"), "v2.0");
        var banBen = Checking();
        EngineHost.Run(0.1f);
        Assert.True(banBen.UpDatePlane.activeInHierarchy);
        Assert.Equal("新版本已发布：修复了若干问题。", banBen.GengXinNeiRong.text);
        var console = new StringWriter();
        // The URL open is checked by capturing console output.
        Console.SetOut(console);
        banBen.DownLoad.onClick.Invoke();
        Assert.Contains("OpenURL http://game-site.example", console.ToString());
        // While the update panel is open, no scene loads; cancelling continues to the guide.
        EngineHost.Run(3f);
        Assert.Equal("", Scene);
        banBen.concel.onClick.Invoke();
        EngineHost.Run(1f);
        Assert.Equal("JianWei", Scene);

        // Version v0 shows the maintenance panel, and even after 5 s no scene loads.
        File.WriteAllText(Path.Combine(www, "zcbbh.txt"), "v0");
        EngineHost.Reset();
        banBen = Checking();
        EngineHost.Run(5f);
        Assert.True(banBen.TingFuPlane.activeInHierarchy);
        Assert.Equal("服务器维护中，请稍后再来。", banBen.TingFuXiangQing.text);
        Assert.Equal("", Scene);
    }

    [Fact]
    public void UnreachableServerIsRetriedEveryTwoSeconds()
    {
        // With no server, the check fails; a server started later is picked up by the next retry
        // within 2.1 s.
        web.Dispose();
        var banBen = Checking();
        EngineHost.Run(0.1f);
        Assert.Equal("服务器连接失败！", banBen.zhuangtai.text);

        web = new WebServer(www);
        EngineHost.Run(2.1f);
        Assert.Equal("服务器连接成功！", banBen.zhuangtai.text);
        EngineHost.Run(2f);
        Assert.Equal("JianWei", Scene);
    }

    [Fact]
    public void NoticeShowsTheServerTextAndHidesOnError()
    {
        // Builds a notice whose panel is its own object, with text and close button as children.
        GongGao Notice()
        {
            var made = Make<GongGao>();
            made.Plane = made.gameObject;
            made.t = Make<Text>("Text", made.transform);
            made.btn = Make<Button>("Close", made.transform);
            return made;
        }
        var notice = Notice();
        EngineHost.Run(0.1f);
        Assert.Equal("欢迎来到游戏！", notice.t.text);
        notice.btn.onClick.Invoke();
        Assert.False(notice.Plane.activeSelf);

        // With the server gone, a new notice hides its panel and leaves the text empty.
        web.Dispose();
        var failed = Notice();
        EngineHost.Run(0.1f);
        Assert.False(failed.Plane.activeSelf);
        Assert.Equal("", failed.t.text);
    }

    [Fact]
    public void FeedbackIsMailedAndBlankTextIsRefused()
    {
        var feedback = Make<FanKui>();
        (feedback.i, feedback.btn, feedback.warnText) = (Make<InputField>(), Make<Button>(), Make<Text>("WarnText"));
        feedback.warn = feedback.warnText.gameObject;
        EngineHost.Run(0.02f);

        // Whitespace-only feedback is refused and no mail is sent.
        feedback.i.text = "   ";
        feedback.btn.onClick.Invoke();
        Assert.Equal("内容不合法!", feedback.warnText.text);
        Assert.Empty(mail.Messages);

        feedback.i.text = "关卡太难了";
        feedback.btn.onClick.Invoke();
        Assert.Equal("反馈成功!", feedback.warnText.text);
        // Single also asserts that exactly one message arrived.
        Assert.Contains("To: game.mail@mail.example", mail.Messages.Single());
        Assert.Equal("意见反馈\n关卡太难了", Read(mail.Messages[0]));
        // The warning hides itself within a second.
        EngineHost.Run(1f);
        Assert.False(feedback.warn.activeSelf);
    }

    [Fact]
    public void EndingMailsTheClearNoticeWithTheDeviceModel()
    {
        Make<EndToMail>();
        EngineHost.Run(0.02f);
        // The body ends with the machine name as the device model.
        Assert.Equal("通关通知\n我已经通关了！  设备模型：" + Environment.MachineName, Read(mail.Messages.Single()));
    }

    [Fact]
    public void ClimbShowsHeightAndTimeRaisesLavaSpawnsCloudsAndSnowAndSendsTheScore()
    {
        PlayerPrefs.SetString("userName", "攀登者");
        PlayerPrefs.SetInt("JinBi", 7);
        var knight = Knight();
        knight.transform.position = new Vector3(0, 59, 0);
        var climb = Make<HIGH_JinBi>();
        (climb.player, climb.t1, climb.t2, climb.t3) = (knight.gameObject, Make<Text>(), Make<Text>(), Make<Text>());
        var timer = Make<GameTime>();
        (timer.text, timer.text2) = (Make<Text>(), Make<Text>());
        var lava = Make<Yanjiang>();
        var clouds = Make<SpawnCloud>();
        (clouds.Cloud1, clouds.Cloud2, clouds.Cloud3) = (EngineHost.Prefab("Cloud"), EngineHost.Prefab("Cloud"), EngineHost.Prefab("Cloud"));
        var snow = Make<Spown>();
        (snow.Left, snow.Right, snow.XueQiu) = (-5, 5, EngineHost.Prefab("XueQiu"));
        EngineHost.Run(0.02f);
        float first = clouds.transform.position.x;
        // The first cloud appears at least 7 units from the center, and one spawned 2 s later
        // lands at least 7 units from it, giving two clones.
        Assert.True(Mathf.Abs(first) >= 7);
        EngineHost.Run(2f);
        Assert.True(Mathf.Abs(clouds.transform.position.x - first) >= 7);
        Assert.Equal(2, Count("Cloud(Clone)"));
        EngineHost.Run(0.98f);
        // Around 3 s, height reads 100 and time 3 s; lava has risen to y 0.9, compared to 3
        // decimals.
        Assert.Equal(("100", "用时：3秒"), (climb.t1.text, timer.text.text));
        Assert.Equal(0.9f, lava.transform.position.y, 3);

        EngineHost.Run(7f);
        var balls = UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.name == "XueQiu(Clone)").ToList();
        Assert.InRange(balls.Count, 5, 50);
        // With Left -5 and Right 5, every snowball sits at a whole-number x from -5 to 4.
        Assert.All(balls, b => Assert.True(b.position.x == Mathf.Round(b.position.x) && b.position.x >= -5 && b.position.x <= 4));
        // Touching lava ends the climb and shows the totals.
        Touch(knight, "YanJiang");
        EngineHost.Run(1.1f);
        Assert.Equal(("用时：11秒", "高度：100", "金币：20"), (timer.text2.text, climb.t2.text, climb.t3.text));
        // The 7 saved coins plus the 20 earned give 27.
        Assert.Equal(27, PlayerPrefs.GetInt("JinBi"));
        Assert.Contains("{\"name\":\"攀登者\",\"score\":\"100\"}", Board);
    }

    [Fact]
    public void LeaderboardListsEveryEntryRankedWithThePlayersOwnRow()
    {
        // Added from lowest to highest score, so the view must do the ranking: 攀i scores 1000 - i,
        // so 攀0 with 1000 ranks first.
        for (int i = 149; i >= 0; i--)
            web.Board.Answer($"/lb/code/add/攀{i}/{1000 - i}");
        PlayerPrefs.SetString("userName", "攀120");
        var model = EngineHost.Prefab("Cell", typeof(ScoreCell)).GetComponent<ScoreCell>();
        (model.nameText, model.scoreText, model.highText) = (Make<Text>("Name", model.transform), Make<Text>("Score", model.transform), Make<Text>("High", model.transform));
        var view = Make<LeaderBoardView>();
        (view.Cell, view.Loading, view.ownName, view.ownHigh) = (model.gameObject, new GameObject("Loading"), Make<Text>(), Make<Text>());
        view.ownScore = Make<Text>();
        EngineHost.Run(0.1f);

        var rows = UnityEngine.Object.FindObjectsOfType<ScoreCell>();
        Assert.All(rows, r => Assert.Same(view.transform, r.transform.parent));
        // All 150 rows appear, more than the 100 the Board query requests, and each shows rank,
        // name and score in order.
        Assert.Equal(Enumerable.Range(0, 150).Select(i => $"{i + 1} 攀{i} 高度：{1000 - i}"), rows.Select(r => $"{r.highText.text} {r.nameText.text} {r.scoreText.text}"));
        // 攀120 ranks 121st with 1000 - 120 = 880.
        Assert.Equal(new[] { "攀120", "121", "880" }, new[] { view.ownName.text, view.ownHigh.text, view.ownScore.text });
        Assert.False(view.Loading.activeSelf);
    }
}
