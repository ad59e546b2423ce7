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

/// <summary>Jobs that talk to the servers: the stand-ins run on this machine for each test.</summary>
public class NetworkTests : GameTest, IDisposable
{
    WebServer web = new WebServer(Path.Combine(AppContext.BaseDirectory, "www"));
    readonly MailServer mail = new MailServer();

    public NetworkTests() => ServicePointManager.ServerCertificateValidationCallback = delegate { return true; };

    public void Dispose()
    {
        web?.Dispose();
        mail.Dispose();
    }

    string Board => web.Board.Answer("/lb/code/json/0/100");

    // Serves a folder whose version file says this.
    void ServeVersion(string version)
    {
        web.Dispose();
        string folder = Directory.CreateTempSubdirectory().FullName;
        foreach (var file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "www")))
            File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
        File.WriteAllText(Path.Combine(folder, "zcbbh.txt"), version);
        web = new WebServer(folder);
    }

    // The subject and the body of a mail as text.
    static string Read(string message)
    {
        string subject = Regex.Match(message, @"Subject: =\?utf-8\?B\?(.*)\?=").Groups[1].Value;
        string body = message.Substring(message.IndexOf("\n\n")).Replace("\n", "");
        return Encoding.UTF8.GetString(Convert.FromBase64String(subject)) + "\n" + Encoding.UTF8.GetString(Convert.FromBase64String(body));
    }

    [Fact]
    public void FirstStartRegistersANewNameThenLaterStartsSkipThePanel()
    {
        var (banBen, enterName) = FirstScene.Build();
        EngineHost.Run(0.02f);
        Assert.Matches("^用户[0-9]+$", enterName.i.text);
        enterName.i.text = "骑士 1";
        enterName.button.onClick.Invoke();
        EngineHost.Run(0.1f);
        Assert.Equal("骑士 1", PlayerPrefs.GetString("userName"));
        Assert.Equal(1, PlayerPrefs.GetInt("IsHaveName"));
        Assert.Contains("{\"name\":\"骑士 1\",\"score\":\"0\"}", Board);
        Assert.False(enterName.gameObject.activeSelf);
        Assert.Equal("服务器连接成功！", banBen.zhuangtai.text);

        EngineHost.Reset();
        PlayerPrefs.SetInt("IsHaveName", 1);
        (banBen, enterName) = FirstScene.Build();
        EngineHost.Run(0.1f);
        Assert.False(enterName.gameObject.activeSelf);
        Assert.Equal("服务器连接成功！", banBen.zhuangtai.text);
    }

    [Fact]
    public void ANameOnTheBoardAsksToLogInOrRegister()
    {
        web.Board.Answer("/lb/code/add/骑士/50");
        var (banBen, enterName) = FirstScene.Build();
        EngineHost.Run(0.02f);
        enterName.i.text = "骑士";
        enterName.button.onClick.Invoke();
        EngineHost.Run(0.1f);
        Assert.True(enterName.Warn.activeSelf);
        Assert.StartsWith("已有此账号！", GameObject.Find("WarnText").GetComponent<Text>().text);
        Assert.Equal("", PlayerPrefs.GetString("userName"));
        enterName.Regist.onClick.Invoke();
        Assert.False(enterName.Warn.activeSelf);
        Assert.True(enterName.gameObject.activeSelf);

        enterName.button.onClick.Invoke();
        EngineHost.Run(0.1f);
        enterName.Login.onClick.Invoke();
        EngineHost.Run(0.1f);
        Assert.Equal("骑士", PlayerPrefs.GetString("userName"));
        Assert.False(enterName.gameObject.activeSelf);
        Assert.Equal("服务器连接成功！", banBen.zhuangtai.text);
        Assert.Contains("\"score\":\"50\"", Board);
    }

    [Fact]
    public void VersionCheckUpToDateFadesTheLogoAndOpensTheGuide()
    {
        PlayerPrefs.SetInt("IsHaveName", 1);
        var (banBen, _) = FirstScene.Build();
        EngineHost.Run(0.5f);
        Assert.True(banBen.yuanziyu.isPlaying);
        Assert.Equal("服务器连接成功！", banBen.zhuangtai.text);
        Assert.Equal("v1.0", banBen.BanBenHao.text);
        Assert.Equal(1f, banBen.back.color.a);
        EngineHost.Run(1f);
        Assert.InRange(banBen.back.color.a, 0.45f, 0.55f);
        Assert.Equal("", Scene);
        EngineHost.Run(0.6f);
        Assert.Equal("JianWei", Scene);

        PlayerPrefs.SetInt("IsGuideJianWei", 1);
        banBen.Go();
        Assert.Equal("Main_Menu", Scene);
    }

    [Fact]
    public void NewerVersionOffersTheUpdateAndV0ShowsMaintenance()
    {
        ServeVersion("v2.0");
        PlayerPrefs.SetInt("IsHaveName", 1);
        var (banBen, _) = FirstScene.Build();
        EngineHost.Run(0.1f);
        Assert.True(banBen.UpDatePlane.activeInHierarchy);
        Assert.Equal(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "www", "zcgxnr.txt")), banBen.GengXinNeiRong.text);
        var console = new StringWriter();
        Console.SetOut(console);
        banBen.DownLoad.onClick.Invoke();
        Assert.Contains("OpenURL http://game-site.example", console.ToString());
        EngineHost.Run(3f);
        Assert.Equal("", Scene);
        banBen.concel.onClick.Invoke();
        EngineHost.Run(1f);
        Assert.Equal("JianWei", Scene);

        ServeVersion("v0");
        EngineHost.Reset();
        PlayerPrefs.SetInt("IsHaveName", 1);
        (banBen, _) = FirstScene.Build();
        EngineHost.Run(5f);
        Assert.True(banBen.TingFuPlane.activeInHierarchy);
        Assert.False(banBen.UpDatePlane.activeInHierarchy);
        Assert.Equal("服务器维护中，请稍后再来。", banBen.TingFuXiangQing.text);
        Assert.Equal("", Scene);
    }

    [Fact]
    public void UnreachableServerIsRetriedEveryTwoSeconds()
    {
        web.Dispose();
        PlayerPrefs.SetInt("IsHaveName", 1);
        var (banBen, _) = FirstScene.Build();
        EngineHost.Run(0.1f);
        Assert.Equal("服务器连接失败！", banBen.zhuangtai.text);
        EngineHost.Run(2f);
        Assert.Equal("服务器连接失败！", banBen.zhuangtai.text);

        web = new WebServer(Path.Combine(AppContext.BaseDirectory, "www"));
        EngineHost.Run(2.1f);
        Assert.Equal("服务器连接成功！", banBen.zhuangtai.text);
        EngineHost.Run(2f);
        Assert.Equal("JianWei", Scene);
    }

    [Fact]
    public void NoticeShowsTheServerTextAndHidesOnError()
    {
        var notice = Make<GongGao>("GongGao");
        notice.Plane = notice.gameObject;
        notice.t = Make<Text>("Text", notice.transform);
        notice.btn = Make<Button>("Close", notice.transform);
        EngineHost.Run(0.1f);
        Assert.Equal("欢迎来到游戏！", notice.t.text);
        notice.btn.onClick.Invoke();
        Assert.False(notice.Plane.activeSelf);

        web.Dispose();
        var failed = Make<GongGao>("GongGao");
        failed.Plane = failed.gameObject;
        failed.t = Make<Text>("Text", failed.transform);
        failed.btn = Make<Button>("Close", failed.transform);
        EngineHost.Run(0.1f);
        Assert.False(failed.Plane.activeSelf);
        Assert.Equal("", failed.t.text);
    }

    [Fact]
    public void FeedbackIsMailedAndBlankTextIsRefused()
    {
        var feedback = Make<FanKui>("FanKui");
        feedback.i = Make<InputField>("Text");
        feedback.btn = Make<Button>("Send");
        feedback.warnText = Make<Text>("WarnText");
        feedback.warn = feedback.warnText.gameObject;
        EngineHost.Run(0.02f);

        feedback.i.text = "   ";
        feedback.btn.onClick.Invoke();
        Assert.Equal("内容不合法!", feedback.warnText.text);
        Assert.Empty(mail.Messages);

        feedback.i.text = "关卡太难了";
        feedback.btn.onClick.Invoke();
        Assert.Equal("反馈成功!", feedback.warnText.text);
        Assert.Contains("To: game.mail@mail.example", mail.Messages.Single());
        Assert.Equal("意见反馈\n关卡太难了", Read(mail.Messages[0]));
        EngineHost.Run(1f);
        Assert.False(feedback.warn.activeSelf);
    }

    [Fact]
    public void EndingMailsTheClearNoticeWithTheDeviceModel()
    {
        Make<EndToMail>("Mail");
        EngineHost.Run(0.02f);
        Assert.Equal("通关通知\n我已经通关了！  设备模型：" + Environment.MachineName, Read(mail.Messages.Single()));
    }

    [Fact]
    public void ClimbScoreReachesTheBoardUnderTheSavedName()
    {
        PlayerPrefs.SetString("userName", "攀登者");
        PlayerPrefs.SetInt("JinBi", 7);
        var knight = Knight();
        knight.transform.position = new Vector3(0, 59, 0);
        var climb = Make<HIGH_JinBi>("High");
        climb.player = knight.gameObject;
        climb.t1 = Make<Text>("Height");
        climb.t2 = Make<Text>("OverHeight");
        climb.t3 = Make<Text>("OverCoins");
        EngineHost.Run(0.5f);
        Assert.Equal("100", climb.t1.text);

        Touch(knight, "YanJiang");
        EngineHost.Run(0.5f);
        Assert.Equal("高度：100", climb.t2.text);
        Assert.Equal("金币：20", climb.t3.text);
        Assert.Equal(27, PlayerPrefs.GetInt("JinBi"));
        Assert.Contains("{\"name\":\"攀登者\",\"score\":\"100\"}", Board);
    }

    [Fact]
    public void LeaderboardListsEveryEntryRankedWithThePlayersOwnRow()
    {
        foreach (var (name, score) in new[] { ("甲", 30), ("乙", 90), ("丙", 60) })
            web.Board.Answer($"/lb/code/add/{name}/{score}");
        PlayerPrefs.SetString("userName", "丙");
        var cell = EngineHost.Prefab("Cell", typeof(ScoreCell));
        var model = cell.GetComponent<ScoreCell>();
        foreach (var part in new[] { "Name", "Score", "High" }) new GameObject(part, typeof(Text)).transform.SetParent(cell.transform);
        model.nameText = cell.transform.GetChild(0).GetComponent<Text>();
        model.scoreText = cell.transform.GetChild(1).GetComponent<Text>();
        model.highText = cell.transform.GetChild(2).GetComponent<Text>();
        var view = Make<LeaderBoardView>("Content");
        view.Cell = cell;
        view.Loading = new GameObject("Loading");
        view.ownName = Make<Text>("OwnName");
        view.ownHigh = Make<Text>("OwnHigh");
        view.ownScore = Make<Text>("OwnScore");
        EngineHost.Run(0.1f);

        var rows = Enumerable.Range(0, view.transform.childCount).Select(i => view.transform.GetChild(i).GetComponent<ScoreCell>());
        Assert.Equal(new[] { "1 乙 高度：90", "2 丙 高度：60", "3 甲 高度：30" }, rows.Select(r => $"{r.highText.text} {r.nameText.text} {r.scoreText.text}"));
        Assert.Equal(new[] { "丙", "2", "60" }, new[] { view.ownName.text, view.ownHigh.text, view.ownScore.text });
        Assert.False(view.Loading.activeSelf);
    }
}
