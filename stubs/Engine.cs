// Stand-in of the engine's (Unity's) frame loop, time, input and scene loading, for running these
// scripts off the engine. Engine holds the host's part, which the engine offers no call for: naming
// how a scene is built, making prefabs and stepping frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static List<Component> components = new List<Component>();
        internal static readonly List<GameObject> destroying = new List<GameObject>();
        internal static string sceneToLoad;
        static bool loading;
        static double clock, fixedClock;

        public static bool HasQuit { get; internal set; }

        public static void AddScene(string name, Action build) => scenes[name] = build;

        /// <summary>Replaces the scene's objects by the named scene's; they wake once all are built.</summary>
        public static void LoadScene(string name)
        {
            foreach (var c in components) c.gameObject.destroyed = true;
            components = new List<Component>();
            loading = true;
            scenes[name]();
            loading = false;
            foreach (var c in components.ToList()) Wake(c.gameObject);
        }

        /// <summary>A new object that is a prefab: an asset outside the scene.</summary>
        public static GameObject Prefab(string name) => new GameObject(name) { asset = true };

        /// <summary>One frame: Start, FixedUpdate for each fixed step that has come, Update, then
        /// the destroyed objects leave and a scene asked for loads.</summary>
        public static void Step()
        {
            Input.NextFrame();
            StartAll();
            for (clock += Time.deltaTime; fixedClock + Time.fixedDeltaTime <= clock + 1e-6; fixedClock += Time.fixedDeltaTime)
            {
                Run("FixedUpdate");
            }
            StartAll();
            Run("Update");
            foreach (var go in destroying)
            {
                go.transform.parent?.children.Remove(go.transform);
                Destroy(go.transform);
            }
            destroying.Clear();
            components.RemoveAll(c => c.gameObject.destroyed);
            if (sceneToLoad != null)
            {
                string name = sceneToLoad;
                sceneToLoad = null;
                LoadScene(name);
            }
        }

        static void Destroy(Transform t)
        {
            t.gameObject.destroyed = true;
            foreach (var child in t.children) Destroy(child);
        }

        internal static IEnumerable<T> Live<T>() => components.Where(c => c.gameObject.activeInHierarchy && c.gameObject.InScene).OfType<T>();

        /// <summary>Awake for the components that come alive: active, in the scene, and not while
        /// a scene is being built.</summary>
        internal static GameObject Wake(GameObject go)
        {
            if (loading || !go.activeInHierarchy || !go.InScene) return go;
            foreach (var b in go.components.OfType<MonoBehaviour>().Where(b => !b.awake).ToList())
            {
                b.awake = true;
                Call(b, "Awake");
            }
            foreach (var child in go.transform.children.ToList()) Wake(child.gameObject);
            return go;
        }

        /// <summary>Start, also for components that come alive during another's Start.</summary>
        static void StartAll()
        {
            List<MonoBehaviour> waiting;
            while ((waiting = Live<MonoBehaviour>().Where(b => b.awake && !b.started).ToList()).Count > 0)
            {
                foreach (var b in waiting)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
        }

        static void Run(string method)
        {
            foreach (var b in Live<MonoBehaviour>().Where(b => b.started).ToList())
            {
                if (b.gameObject.activeInHierarchy) Call(b, method);
            }
        }

        /// <summary>Calls a script's own message method by name; an exception is logged and the frame
        /// goes on, as in the engine.</summary>
        static void Call(MonoBehaviour b, string name)
        {
            if (!methods.TryGetValue((b.GetType(), name), out MethodInfo m))
            {
                for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                }
                methods[(b.GetType(), name)] = m;
            }
            try
            {
                m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            catch (Exception e)
            {
                Debug.Log($"{e.GetType().Name} in {b.GetType().Name}.{name}: {e.Message}");
            }
        }
    }

    public static class Time
    {
        public static float deltaTime = 0.02f;
        public static float fixedDeltaTime = 0.02f;
    }

    public enum KeyCode { Space, W, A, S, D, Mouse0 }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), last = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        /// <summary>The host sets it.</summary>
        public static Vector3 mousePosition { get; set; }
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        /// <summary>The host's call: these keys are held from the next frame on, the others let go.</summary>
        public static void Hold(params KeyCode[] keys)
        {
            held = new HashSet<KeyCode>(keys);
            last.IntersectWith(held);
        }

        internal static void NextFrame()
        {
            down = new HashSet<KeyCode>(held.Except(last));
            last = new HashSet<KeyCode>(held);
        }
    }

    public static class Application
    {
        public static void Quit() => Engine.HasQuit = true;
    }

    /// <summary>The engine's log, not the player's screen: it goes to standard error.</summary>
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene's objects are replaced at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;
    }
}
