using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void ChestPaysMinToMaxLessOneOnceAndGoes()
    {
        var plane = Make<RectTransform>("Plane");
        var amount = Make<Text>("JinBi", plane);
        plane.anchoredPosition = new Vector2(10000, 10000);
        var chest = Make<BaoXiang>("BaoXiang");
        chest.Min = 5;
        chest.Max = 7;
        PlayerPrefs.SetInt("JinBi", 100);
        EngineHost.Run(0.02f);

        Touch(chest, "Enemy");
        Assert.Equal(100, PlayerPrefs.GetInt("JinBi"));
        Touch(chest, "Player");
        Touch(chest, "Player");
        int paid = PlayerPrefs.GetInt("JinBi") - 100;
        Assert.InRange(paid, 5, 6);
        Assert.Equal(paid.ToString(), amount.text);
        Assert.Equal(0f, plane.anchoredPosition.x);
        EngineHost.Run(1.5f);
        Assert.True(chest == null);
        Assert.Equal(10000f, plane.anchoredPosition.x);
    }
}
