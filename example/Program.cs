// The start: does the engine's part for the game's first scene. It builds the Canvas with BanBen
// and the EnterName panel, runs the frame loop, clicks OK on the pre-filled name and runs until a
// scene loads. The server stand-ins must be listening (see README).
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

var (banBen, enterName) = FirstScene.Build();
EngineHost.Run(0.02f);
enterName.button.onClick.Invoke();
for (int frame = 0; frame < 1000 && SceneManager.GetSceneAt(0).name == ""; frame++) EngineHost.Run(0.02f);
Console.WriteLine("Name: " + PlayerPrefs.GetString("userName"));
Console.WriteLine("Status: " + banBen.zhuangtai.text);
Console.WriteLine("Version: " + banBen.BanBenHao.text);
Console.WriteLine("Scene: " + SceneManager.GetSceneAt(0).name);

/// <summary>The objects of the first scene, named and wired as the scripts look them up.</summary>
public static class FirstScene
{
    public static (BanBen, EnterName) Build()
    {
        var canvas = new GameObject("Canvas", typeof(RectTransform), typeof(BanBen));
        var banBen = canvas.GetComponent<BanBen>();
        banBen.zhuangtai = Ui<Text>("ZhuangTai", canvas);
        banBen.BanBenHao = Ui<Text>("BanBenHao", canvas);
        banBen.back = Ui<Image>("Logo", canvas);
        banBen.yuanziyu = Ui<Animation>("YuanZiYu", canvas);
        banBen.UpDatePlane = new GameObject("UpDatePlane", typeof(RectTransform));
        banBen.GengXinNeiRong = Ui<Text>("GengXinNeiRong", banBen.UpDatePlane);
        banBen.concel = Ui<Button>("Cancel", banBen.UpDatePlane);
        banBen.DownLoad = Ui<Button>("Download", banBen.UpDatePlane);
        banBen.TingFuPlane = new GameObject("TingFuPlane", typeof(RectTransform));
        banBen.TingFuXiangQing = Ui<Text>("TingFuXiangQing", banBen.TingFuPlane);
        foreach (var plane in new[] { banBen.UpDatePlane, banBen.TingFuPlane }) plane.transform.SetParent(canvas.transform);

        var enterName = Ui<EnterName>("EnterName", canvas);
        enterName.i = Ui<InputField>("InputField", enterName.gameObject);
        enterName.button = Ui<Button>("OK", enterName.gameObject);
        enterName.Warn = Ui<RectTransform>("Warn", enterName.gameObject).gameObject;
        Ui<Text>("WarnText", enterName.Warn);
        enterName.Login = Ui<Button>("Login", enterName.Warn);
        enterName.Regist = Ui<Button>("Regist", enterName.Warn);
        enterName.Warn.SetActive(false);
        return (banBen, enterName);
    }

    static T Ui<T>(string name, GameObject parent) where T : Component
    {
        var g = new GameObject(name, typeof(RectTransform), typeof(T));
        g.transform.SetParent(parent.transform);
        return g.GetComponent<T>();
    }
}
