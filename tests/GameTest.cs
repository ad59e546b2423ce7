using System;
using UnityEngine;
using UnityEngine.SceneManagement;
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
}
