// Stand-in for the Unity engine's player loop. The Engine class is the stand-in's own: the host
// registers scenes, runs frames and presses keys through it; Unity has no such class.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;
        internal static List<GameObject> roots = new List<GameObject>();
        static readonly Dictionary<object, (string name, Action build)> scenes = new Dictionary<object, (string, Action)>();
        static readonly List<(MonoBehaviour target, MethodInfo method, float due, float rate)> invokes = new List<(MonoBehaviour, MethodInfo, float, float)>();
        static readonly List<(Object target, float due)> doomed = new List<(Object, float)>();
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static object pendingScene;
        static bool loading;
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static string activeScene;

        /// <summary>True once Application.Quit has been called.</summary>
        public static bool Quit { get; internal set; }

        /// <summary>Clears every scene, object, timer, key and saved value: a new install.</summary>
        public static void Reset()
        {
            roots.Clear(); scenes.Clear(); invokes.Clear(); doomed.Clear(); pressed.Clear(); keysDown.Clear();
            pendingScene = null; activeScene = null; Quit = false;
            Time.time = 0; Time.timeScale = 1;
            AudioListener.pause = false;
            PlayerPrefs.values.Clear();
        }

        /// <summary>Registers a scene under its build index and name.</summary>
        public static void RegisterScene(int index, string name, Action build)
        {
            scenes[index] = scenes[name] = (name, build);
        }

        /// <summary>Every object of the loaded scene, in hierarchy order.</summary>
        public static IEnumerable<GameObject> Objects() => roots.ToList().SelectMany(Tree);

        static IEnumerable<GameObject> Tree(GameObject g) =>
            new[] { g }.Concat(g.transform.children.ToList().SelectMany(t => Tree(t.gameObject)));

        /// <summary>Keeps an object out of the scene until it is instantiated, as a prefab asset is.</summary>
        public static void KeepOutOfScene(GameObject prefab) => roots.Remove(prefab);

        /// <summary>Presses a key for the next frame.</summary>
        public static void PressKey(KeyCode key) => pressed.Add(key);

        /// <summary>Loads a scene at once, as at start-up.</summary>
        public static void LoadScene(object indexOrName)
        {
            if (!scenes.TryGetValue(indexOrName, out var scene)) throw new ArgumentException("no scene " + indexOrName);
            foreach (GameObject g in roots) MarkDestroyed(g);
            roots.Clear(); invokes.Clear(); doomed.Clear();
            activeScene = scene.name;
            loading = true;
            scene.build();
            loading = false;
            foreach (GameObject g in roots.ToList()) Refresh(g);
        }

        internal static void RequestScene(object indexOrName)
        {
            if (!scenes.ContainsKey(indexOrName)) throw new ArgumentException("no scene " + indexOrName);
            pendingScene = indexOrName;
        }

        /// <summary>Runs one frame of 1/60 s: Start, Update, due invokes and destroys, then a scene load.</summary>
        public static void Frame()
        {
            keysDown = new HashSet<KeyCode>(pressed);
            pressed.Clear();
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            var live = StartNew();
            foreach (MonoBehaviour b in live.Where(b => b.started)) if (b.on) Call(b, "Update");
            foreach (var i in invokes.ToList())
            {
                if (!invokes.Contains(i) || i.due > Time.time) continue;
                invokes.Remove(i);
                if (!i.target) continue;
                if (i.rate > 0) invokes.Add((i.target, i.method, i.due + i.rate, i.rate));
                i.method.Invoke(i.target, null);
            }
            foreach (var d in doomed.Where(d => d.due <= Time.time).ToList())
            {
                doomed.Remove(d);
                Kill(d.target);
            }
            keysDown.Clear();
            if (pendingScene != null)
            {
                object next = pendingScene;
                pendingScene = null;
                LoadScene(next);
            }
        }

        /// <summary>
        /// Runs Start on the enabled behaviours that have not started, as a frame does before its
        /// input and updates, and returns the live behaviours.
        /// </summary>
        public static List<MonoBehaviour> StartNew()
        {
            var live = Objects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in live.Where(b => b.on && !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            return live;
        }

        internal static void Schedule(MonoBehaviour target, string method, float delay, float rate)
        {
            MethodInfo m = Find(target.GetType(), method) ?? throw new MissingMethodException(target.GetType().Name, method);
            invokes.Add((target, m, Time.time + delay, rate));
        }

        internal static void ScheduleDestroy(Object target, float delay) => doomed.Add((target, Time.time + delay));

        static void Kill(Object target)
        {
            if (!target) return;
            if (target is Component c && !(target is Transform))
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            GameObject g = target as GameObject ?? ((Component)target).gameObject;
            g.SetActive(false);
            MarkDestroyed(g);
            g.transform.parent?.children.Remove(g.transform);
            roots.Remove(g);
        }

        static void MarkDestroyed(GameObject g)
        {
            foreach (GameObject o in Tree(g))
            {
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
            }
        }

        /// <summary>Runs Awake, OnEnable and OnDisable where an object's active state has changed.</summary>
        internal static void Refresh(GameObject g)
        {
            if (loading || g.destroyed) return;
            bool active = g.activeInHierarchy;
            foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
            {
                if (active && !b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
                bool on = active && b.enabled && !b.destroyed;
                if (on == b.on) continue;
                b.on = on;
                Call(b, on ? "OnEnable" : "OnDisable");
            }
            foreach (Transform t in g.transform.children.ToList()) Refresh(t.gameObject);
        }

        /// <summary>Points the fields of a copied component at the copies of the objects it referred to.</summary>
        internal static void Remap(Object copy, Dictionary<Object, Object> map)
        {
            for (Type t = copy.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(copy);
                    if (v is Object o && !ReferenceEquals(o, null) && map.TryGetValue(o, out Object mapped)) f.SetValue(copy, mapped);
                    else if (v is Object[] array)
                    {
                        var copied = (Object[])array.Clone();
                        for (int i = 0; i < copied.Length; i++)
                            if (!ReferenceEquals(copied[i], null) && map.TryGetValue(copied[i], out Object m)) copied[i] = m;
                        f.SetValue(copy, copied);
                    }
                }
        }

        static void Call(Behaviour b, string method) => Find(b.GetType(), method)?.Invoke(b, null);

        static MethodInfo Find(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null) return m;
            }
            return null;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    /// <summary>
    /// Only None, Space and Escape exist in this stub, while Unity's KeyCode names every key. The
    /// host's key command therefore accepts only these three.
    /// </summary>
    public enum KeyCode { None, Space, Escape }

    public static class Input
    {
        /// <summary>
        /// Only keys queued with Engine.PressKey count, and each counts for the single frame after
        /// the press, while Unity reads the input device.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory and are lost when the process ends, unlike Unity, which keeps
        /// PlayerPrefs on disk between runs.
        /// </summary>
        internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();

        /// <summary>The stand-in's own: every saved key and value, for the host's show command.</summary>
        public static IEnumerable<KeyValuePair<string, object>> All => values;

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
    }

    public static class Application
    {
        /// <summary>
        /// This stub only prints the address, whereas Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
        /// <summary>
        /// This stub only sets Engine.Quit, which the host's loops check, whereas Unity closes the
        /// player.
        /// </summary>
        public static void Quit() => Engine.Quit = true;
    }
}
