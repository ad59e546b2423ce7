using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The host's part: each test starts from a clean scene, time and PlayerPrefs.</summary>
public abstract class GameTest
{
    protected GameTest() => EngineHost.Reset();

    protected static string Scene => SceneManager.GetSceneAt(0).name;

    /// <summary>An object of the scene with one component, named as the scripts look it up.</summary>
    protected static T Make<T>(string name, Transform parent = null) where T : Component
    {
        var g = new GameObject(name, typeof(T));
        g.transform.SetParent(parent);
        return g.GetComponent<T>();
    }

    protected static void Touch(Component target, string tag, string message = "OnTriggerEnter2D")
    {
        target.gameObject.SendMessage(message, new GameObject("other", typeof(Collider2D)) { tag = tag }.GetComponent<Collider2D>());
    }

    /// <summary>
    /// The knight as a level holds it: Player with legs, a sword (weapon 0) and a gun firing three
    /// ZiDanFly bullets 0.1 s apart (weapon 1), OverPlane, and the Canvas with Health_Canvas.
    /// </summary>
    protected static Player Knight()
    {
        var knight = Make<Player>("Knight");
        knight.rig = knight.gameObject.AddComponent<Rigidbody2D>();
        knight.WalkSpeed = 300;
        knight.JumpForce = 400;
        knight._Legs = Make<Animation>("PlayerLegs", knight.transform);
        knight._Legs.gameObject.AddComponent<Legs>().player = knight.gameObject;
        var sword = Make<Animation>("Sword", knight.transform);
        var gun = Make<Transform>("Gun", knight.transform);
        knight.WuQi = new[] { sword.gameObject, gun.gameObject };
        knight.WuQiAnimation = new[] { sword, null };
        knight.WuQiLeiXingIsJinZhan = new[] { true, false };
        knight.WuQiLeiXingIsYuanCheng = new[] { false, true };
        knight.CutReturns = new[] { 0.5f, 1f };
        knight.ZiDans = new[] { null, EngineHost.Prefab("ZiDan", typeof(ZiDanFly)) };
        knight.QiangKous = new[] { null, Make<Transform>("QiangKou", gun).gameObject };
        knight.ZiDanShuLiang = new[] { 0, 3 };
        knight.ZiDanTime = new[] { 0f, 0.1f };
        knight.MuBei = EngineHost.Prefab("MuBei");
        Make<RectTransform>("OverPlane");
        var canvas = Make<Health_Canvas>("Canvas");
        canvas.bar = Make<Image>("Bar", canvas.transform);
        canvas.health_ = Make<Text>("Health", canvas.transform);
        return knight;
    }
}
