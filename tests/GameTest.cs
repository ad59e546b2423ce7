/*
 * Gives every game test its shared setup. The constructor resets the host, Make builds a
 * GameObject carrying one component, Touch delivers a trigger message, Count finds objects by
 * name, and Knight wires up a player the way a level does. xUnit builds a fresh instance for each
 * test, so the reset in the constructor runs before every test. The assembly attribute turns off
 * parallel runs because the host, the active scene name and PlayerPrefs are static and shared.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The host's part: each test starts from a clean scene, time and PlayerPrefs.
public abstract class GameTest
{
    protected GameTest() => EngineHost.Reset();

    /// <summary>
    /// The stub's GetSceneAt gives the name last passed to LoadScene, so tests expect "" until
    /// something loads a scene.
    /// </summary>
    protected static string Scene => SceneManager.GetSceneAt(0).name;

    /// <summary>
    /// The object is named after the type unless a name is given, which is what Count and
    /// GameObject.Find later match on; a null parent leaves it at the root.
    /// </summary>
    protected static T Make<T>(string name = null, Transform parent = null) where T : Component
    {
        var g = new GameObject(name ?? typeof(T).Name, typeof(T));
        g.transform.SetParent(parent);
        return g.GetComponent<T>();
    }

    protected static void Touch(Component target, string tag, string message = "OnTriggerEnter2D")
    {
        // Builds a throwaway object whose only meaning is its tag, for scripts that react to what
        // they touch by tag.
        Touch(target, new GameObject("other") { tag = tag }, message);
    }

    protected static void Touch(Component target, GameObject other, string message = "OnTriggerEnter2D")
    {
        // Passes the other object's Collider2D, adding one when it has none, so the receiving
        // handler gets a collider argument as it would from a physics contact.
        target.gameObject.SendMessage(message, other.GetComponent<Collider2D>() ?? other.AddComponent<Collider2D>());
    }

    /// <summary>
    /// Counts live Transforms by exact name; instantiated prefabs are matched with their "(Clone)"
    /// names, such as "ZiDan(Clone)".
    /// </summary>
    protected static int Count(string name) => Object.FindObjectsOfType<Transform>().Count(t => t.name == name);

    // The knight as a level holds it: legs, a sword (weapon 0), a gun firing three bullets 0.1 s apart
    // (weapon 1), OverPlane, and the Canvas with Health_Canvas.
    protected static Player Knight()
    {
        // With the stub's fixed 0.02 s step, WalkSpeed 300 shows up in the level tests as an x
        // velocity of 300 × 0.02 = 6, and JumpForce 400 as a y velocity of 400.
        var knight = Make<Player>("Knight");
        (knight.rig, knight.WalkSpeed, knight.JumpForce) = (knight.gameObject.AddComponent<Rigidbody2D>(), 300, 400);
        knight._Legs = Make<Animation>("PlayerLegs", knight.transform);
        knight._Legs.gameObject.AddComponent<Legs>().player = knight.gameObject;
        var sword = Make<Animation>("Sword", knight.transform);
        var gun = Make<Transform>("Gun", knight.transform);
        (knight.WuQi, knight.CutReturns) = (new[] { sword.gameObject, gun.gameObject }, new[] { 0.5f, 1f });
        (knight.WuQiLeiXingIsJinZhan, knight.WuQiAnimation) = (new[] { true, false }, new[] { sword, null });
        (knight.WuQiLeiXingIsYuanCheng, knight.ZiDans) = (new[] { false, true }, new[] { null, EngineHost.Prefab("ZiDan", typeof(ZiDanFly)) });
        (knight.QiangKous, knight.ZiDanShuLiang, knight.ZiDanTime) = (new[] { null, Make<Transform>("QiangKou", gun).gameObject }, new[] { 0, 3 }, new[] { 0f, 0.1f });
        knight.MuBei = EngineHost.Prefab("MuBei");
        // OverPlane and Canvas stay at the root so that tests can find them by name.
        Make<RectTransform>("OverPlane");
        var canvas = Make<Health_Canvas>("Canvas");
        (canvas.bar, canvas.health_) = (Make<Image>("Bar", canvas.transform), Make<Text>("Health", canvas.transform));
        return knight;
    }
}
