// Stand-in for the Unity engine, not the engine: time, input, saved settings, scenes and the plain
// components (animation, sound, video, sprites, physics bodies) that the game's scripts touch.
// Nothing is drawn, played or simulated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 s here, unlike Unity, where it is the measured length of the last frame.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public enum KeyCode { A, D, W }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => EngineHost.Keys.Contains(key);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Settings live only in this in-memory dictionary, unlike Unity's PlayerPrefs, which
        /// persist between runs.
        /// </summary>
        static readonly Dictionary<string, object> saved = new Dictionary<string, object>();
        static T Get<T>(string key, T fallback) => saved.TryGetValue(key, out var v) && v is T t ? t : fallback;
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) => saved[key] = value;
        public static void SetFloat(string key, float value) => saved[key] = value;
        public static void SetString(string key, string value) => saved[key] = value;
        public static void DeleteAll() => saved.Clear();
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class Application
    {
        public static string version => "1.0";
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public static class SystemInfo
    {
        public static string deviceModel => Environment.MachineName;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }

    public class Sprite : Object { }

    public class AnimationClip : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Camera : Behaviour { }

    public class Collider2D : Behaviour { }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        /// <summary>
        /// The force is added straight to velocity, unlike Unity, which scales it by mass and
        /// applies it in the physics step.
        /// </summary>
        public void AddForce(Vector2 force) => velocity += force;
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public class AudioSource : Behaviour
    {
        public float time;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }
}

namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour
    {
        public bool isPlaying { get; private set; }
        public bool isPaused { get; private set; }
        public void Play() { isPlaying = true; isPaused = false; }
        public void Pause() { isPlaying = false; isPaused = true; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static string active = "";

        // The old scene's objects are destroyed at the end of the frame; the new one starts empty.
        public static void LoadScene(string sceneName)
        {
            active = sceneName;
            EngineHost.sceneGen++;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) => new AsyncOperation { scene = sceneName };

        /// <summary>
        /// The index is ignored and the name last passed to LoadScene comes back, unlike Unity,
        /// which indexes the loaded scenes.
        /// </summary>
        public static Scene GetSceneAt(int index) => new Scene { name = active };
    }
}
