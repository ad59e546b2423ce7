// Stand-in for the Unity engine, not the engine: the player loop that the host's part drives.
// Run plays frames of Time.deltaTime; Reset clears the scene, time and PlayerPrefs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double due;
            public AsyncOperation wait;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static int sceneGen;
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(MonoBehaviour owner, string method, double due)> timers = new List<(MonoBehaviour, string, double)>();
        static readonly List<(Object obj, double due)> doomed = new List<(Object, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int frame;
        // Game time: frames of Time.deltaTime, counted in double so that long runs don't drift.
        static double now => frame * 0.02;
        static bool Due(double at) => at <= now + 1e-6;

        /// <summary>The keys that the host holds down, read by Input.GetKey.</summary>
        public static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();

        /// <summary>Plays frames for this much game time.</summary>
        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / Time.deltaTime); n > 0; n--) Frame();
        }

        /// <summary>Clears the scene, time, keys and PlayerPrefs.</summary>
        public static void Reset()
        {
            objects.Clear(); routines.Clear(); timers.Clear(); doomed.Clear(); Keys.Clear();
            frame = sceneGen = 0;
            SceneManagement.SceneManager.active = "";
            PlayerPrefs.DeleteAll();
        }

        /// <summary>An object that is not part of the running scene, only copied by Instantiate.</summary>
        public static GameObject Prefab(string name, params Type[] types)
        {
            return new GameObject(name, types) { prefab = true };
        }

        /// <summary>
        /// Of Unity's per-frame messages this frame sends only FixedUpdate and Update, each once,
        /// with no LateUpdate; Unity may run FixedUpdate several times or not at all in a frame.
        /// </summary>
        static void Frame()
        {
            frame++;
            var live = new List<MonoBehaviour>();
            foreach (var o in objects.ToArray())
                if (o.inScene && o.activeInHierarchy)
                    foreach (var c in o.components)
                        if (c is MonoBehaviour b && b.enabled) live.Add(b);
            foreach (var b in live)
                if (!b.started && !b.destroyed) { b.started = true; Call(b, "Start"); }
            foreach (var b in live) if (!b.destroyed) Call(b, "FixedUpdate");
            foreach (var b in live) if (!b.destroyed) Call(b, "Update");
            foreach (var t in timers.ToArray())
                if (Due(t.due))
                {
                    timers.Remove(t);
                    if (!t.owner.destroyed) Call(t.owner, t.method);
                }
            foreach (var r in routines.ToArray())
                if (routines.Contains(r) && (r.wait != null ? r.wait.isDone : Due(r.due)))
                    if (r.owner.destroyed || !Step(r)) routines.Remove(r);
            foreach (var d in doomed.ToArray())
                if (Due(d.due)) { doomed.Remove(d); Kill(d.obj); }
            foreach (var o in objects.ToArray())
                if (o.scene < sceneGen && o.inScene && o.transform.parent == null) Kill(o);
        }

        internal static object Call(MonoBehaviour b, string name, params object[] args)
        {
            var key = (b.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = b.GetType(); m == null && t != null; t = t.BaseType)
                    foreach (var candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (candidate.Name == name && candidate.GetParameters().Length == args.Length) { m = candidate; break; }
                methods[key] = m;
            }
            if (m == null) return null;
            try
            {
                return m.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
                return null;
            }
        }

        /// <summary>
        /// Unlike Unity, which refuses to start a coroutine on an inactive object, the body here
        /// runs up to its first yield and is then dropped; the Coroutine returned is not tied to
        /// the routine.
        /// </summary>
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            if (body != null && Step(r) && owner.gameObject.activeInHierarchy) routines.Add(r);
            return new Coroutine();
        }

        // Runs the body up to its next yield and sets what it waits for; false once it has ended.
        static bool Step(Routine r)
        {
            try
            {
                if (!r.body.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                return false;
            }
            r.wait = r.body.Current as AsyncOperation;
            // Only WaitForSeconds and AsyncOperation are waited on; anything else yielded resumes
            // on the next frame, whereas Unity resumes WaitForEndOfFrame later in the same frame
            // and waits for a yielded Coroutine to end.
            r.due = now + (r.body.Current is WaitForSeconds w ? w.seconds : 1e-3);
            return true;
        }

        internal static void StopInactive()
        {
            routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
        }

        internal static void Later(MonoBehaviour owner, string method, float time)
        {
            timers.Add((owner, method, now + time));
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj != null) doomed.Add((obj, now + t));
        }

        /// <summary>
        /// No OnDisable or OnDestroy is sent to the destroyed components, as Unity would send.
        /// </summary>
        static void Kill(Object obj)
        {
            if (obj is GameObject g)
            {
                foreach (var child in g.transform.children.ToArray()) Kill(child.gameObject);
                foreach (var c in g.components) c.destroyed = true;
                g.transform.SetParent(null);
                objects.Remove(g);
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
        }

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            var copy = CloneTree(original, parent, map);
            copy.name += "(Clone)";
            foreach (var made in map.Values)
                if (made is Component c && !(c is Transform)) Remap(c, map);
            return copy;
        }

        static GameObject CloneTree(GameObject g, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(g.name) { tag = g.tag, active = g.active };
            var t = (Transform)g.transform.Copy();
            t.parentTransform = null;
            t.children = new List<Transform>();
            copy.components.Clear();
            copy.Attach(t);
            copy.transform = t;
            t.SetParent(parent);
            map[g] = copy;
            map[g.transform] = t;
            foreach (var c in g.components)
            {
                if (c is Transform || c.destroyed) continue;
                // MemberwiseClone copies every field, private ones too, and shares any list with
                // the original, whereas Unity copies serialized fields and gives the copy its own
                // lists.
                var k = (Component)c.Copy();
                if (k is MonoBehaviour b) b.started = false;
                copy.Attach(k);
                map[c] = k;
            }
            foreach (var child in g.transform.children) CloneTree(child.gameObject, t, map);
            return copy;
        }

        // A field that points into the original's hierarchy points into the copy's.
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(c, mapped);
                    else if (v is Object[] array)
                    {
                        var fresh = (Object[])array.Clone();
                        for (int i = 0; i < fresh.Length; i++)
                            if (fresh[i] != null && map.TryGetValue(fresh[i], out var m)) fresh[i] = m;
                        f.SetValue(c, fresh);
                    }
                }
        }
    }
}
