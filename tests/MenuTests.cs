using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MainMenuStartWritesTheFirstSaveThenGoesToTheStageChoice()
    {
        var menu = Make<MainMenuSave>("Main");
        menu.start = Make<Button>("Start");
        EngineHost.Run(0.02f);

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
        var redeem = Make<DuiHuanMa>("DuiHuan");
        redeem.i = Make<InputField>("Code");
        redeem.a = Make<Button>("Redeem");
        redeem.warn = new GameObject("Warn");
        EngineHost.Run(0.02f);
        Assert.False(plane.gameObject.activeSelf);

        int total = 0;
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

        redeem.i.text = "813";
        redeem.a.onClick.Invoke();
        Assert.Equal(total, PlayerPrefs.GetInt("JinBi"));
        Assert.True(redeem.warn.activeSelf);
        Assert.False(plane.gameObject.activeSelf);
        EngineHost.Run(1f);
        Assert.False(redeem.warn.activeSelf);
    }
}
