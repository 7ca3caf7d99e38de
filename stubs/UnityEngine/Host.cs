// Stand-in for the Unity engine: the host side that runs frames, loads scenes and takes input,
// plus the engine's time, input, application, scene and JSON calls that the game's scripts make.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>What the engine's host does: the example and the tests drive the game through it.</summary>
    public static class Host
    {
        internal const float STEP = 0.02f;

        internal static readonly List<GameObject> gObjects = new List<GameObject>();
        internal static readonly List<Object> gDestroy = new List<Object>();
        private static readonly Dictionary<string, Action> gScenes = new Dictionary<string, Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> gMethods = new Dictionary<(Type, string), MethodInfo>();
        private static string gPendingScene;

        public static string scene { get; private set; }
        public static bool quitRequested { get; internal set; }

        /// <summary>The live objects of the loaded scenes, in the order they were made.</summary>
        public static IEnumerable<GameObject> objects { get { return gObjects.FindAll(go => go.live); } }

        /// <summary>Registers the builder that makes a scene's objects when the scene loads.</summary>
        public static void Register(string scene, Action build) { gScenes[scene] = build; }

        /// <summary>Loads a scene at once, as the game's first scene.</summary>
        public static void Load(string scene)
        {
            Request(scene);
            EndFrame();
        }

        /// <summary>An object that only Instantiate brings into a scene.</summary>
        public static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name);
            go._prefab = true;
            return go;
        }

        public static void Press(KeyCode key) { Input.gHeld.TryAdd(key, Input.gFrame + 1); }
        public static void Release(KeyCode key) { Input.gHeld.Remove(key); }
        public static void SetAxis(string axis, float value) { Input.gAxes[axis] = value; }

        /// <summary>Destroys every object, kept ones too, and clears input, time, scenes and quit.</summary>
        public static void Reset()
        {
            foreach (GameObject go in gObjects.ToArray())
                Kill(go);
            gDestroy.Clear();
            gScenes.Clear();
            gPendingScene = null;
            scene = null;
            quitRequested = false;
            Input.gHeld.Clear();
            Input.gAxes.Clear();
            Time.timeScale = 1;
            Physics2D.gTouching.Clear();
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                Input.gFrame++;
                foreach (MonoBehaviour b in Scripts())
                    if (!b._awoken)
                        Awake(b);
                foreach (MonoBehaviour b in Scripts())
                    if (!b._started && b._awoken && b.gameObject.activeInHierarchy)
                    {
                        b._started = true;
                        Send(b, "Start");
                    }
                if (Time.timeScale > 0)
                {
                    SendAll("FixedUpdate");
                    Physics2D.Step();
                }
                SendAll("Update");
                SendAll("LateUpdate");
                EndFrame();
            }
        }

        private static void EndFrame()
        {
            foreach (Object obj in gDestroy.ToArray())
                Kill(obj);
            gDestroy.Clear();
            if (gPendingScene == null)
                return;
            scene = gPendingScene;
            gPendingScene = null;
            foreach (GameObject go in gObjects.ToArray())
                if (!go.root._keep)
                    Kill(go);
            gScenes[scene]();
        }

        internal static void Request(string scene)
        {
            scene = scene.Substring(scene.LastIndexOf('/') + 1);
            if (!gScenes.ContainsKey(scene))
                throw new ArgumentException("No scene is registered as " + scene);
            gPendingScene = scene;
        }

        /// <summary>The first component of the type on each live, active object.</summary>
        internal static List<T> Active<T>() where T : class
        {
            List<T> found = new List<T>();
            foreach (GameObject go in gObjects.ToArray())
                if (go.live && go.activeInHierarchy && go.GetComponent<T>() is T c)
                    found.Add(c);
            return found;
        }

        /// <summary>The scripts of live, active objects.</summary>
        internal static List<MonoBehaviour> Scripts() { return Active<Transform>().SelectMany(t => t.gameObject.scripts).ToList(); }

        /// <summary>Calls the message on each started script that is still live and active.</summary>
        internal static void SendAll(string message, List<MonoBehaviour> scripts = null, params object[] args)
        {
            foreach (MonoBehaviour b in scripts ?? Scripts())
                if (b._started && !b._destroyed && b.gameObject.activeInHierarchy)
                    Send(b, message, args);
        }

        private static void Awake(MonoBehaviour b)
        {
            b._awoken = true;
            Send(b, "Awake");
            Send(b, "OnEnable");
        }

        private static void Send(MonoBehaviour b, string message, params object[] args)
        {
            Type type = b.GetType();
            if (!gMethods.TryGetValue((type, message), out MethodInfo method))
                gMethods[(type, message)] = method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args.Length == 0 ? null : args, null);
        }

        private static void Kill(Object obj)
        {
            if (obj._destroyed)
                return;
            if (obj is GameObject go)
            {
                go.children.ForEach(Kill);
                go._components.ForEach(Kill);
                gObjects.Remove(go);
            }
            else if (obj is MonoBehaviour b && b._awoken)
            {
                Send(b, "OnDestroy");
            }
            obj._destroyed = true;
        }

        internal static GameObject Copy(GameObject original)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, null, copies);
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in copies)
                if (pair.Key is Component)
                    CopyFields(pair.Key, pair.Value, copies);
            if (copy.activeInHierarchy)
                foreach (Object c in copies.Values)
                    if (c is MonoBehaviour b)
                        Awake(b);
            return copy;
        }

        private static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, _activeSelf = original._activeSelf };
            copies[original] = copy;
            foreach (Component c in original._components)
                copies[c] = copy.Add(c.GetType());
            copy.transform._parent = parent;
            foreach (GameObject child in original.children)
                CopyTree(child, copy.transform, copies);
            return copy;
        }

        /// <summary>Copies the fields that the component's own types declare, pointing references
        /// to parts of the original at their copies.</summary>
        private static void CopyFields(Object from, Object to, Dictionary<Object, Object> copies)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.Attributes & FieldAttributes.NotSerialized) == 0)
                    {
                        object value = f.GetValue(from);
                        f.SetValue(to, value is Object o && copies.TryGetValue(o, out Object copy) ? copy : value);
                    }
        }
    }

    public static class Time
    {
        public static float timeScale = 1;

        public static float deltaTime { get { return Host.STEP * timeScale; } }
        public static float fixedTime { get; internal set; }
    }

    public enum KeyCode
    {
        Return, Escape, Space
    }

    public static class Input
    {
        internal static int gFrame;
        /// <summary>Each held key with the first frame it is held in.</summary>
        internal static readonly Dictionary<KeyCode, int> gHeld = new Dictionary<KeyCode, int>();
        internal static readonly Dictionary<string, float> gAxes = new Dictionary<string, float>();

        public static Vector3 mousePosition;

        public static bool GetKey(KeyCode key) { return gHeld.ContainsKey(key); }
        public static bool GetKeyDown(KeyCode key) { return gHeld.TryGetValue(key, out int frame) && frame == gFrame; }
        public static float GetAxis(string axisName) { return gAxes.GetValueOrDefault(axisName); }
    }

    public static class Application
    {
        private static string gDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game");

        /// <summary>The save folder, made when it is asked for; the host may point it elsewhere.</summary>
        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory(gDataPath).FullName; }
            set { gDataPath = value; }
        }

        /// <summary>Records the request; the host stops.</summary>
        public static void Quit() { Host.quitRequested = true; }
    }

    /// <summary>Public fields to and from JSON.</summary>
    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions gOptions = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), gOptions); }

        public static T FromJson<T>(string json)
        {
            try
            {
                return JsonSerializer.Deserialize<T>(json, gOptions);
            }
            catch (JsonException e)
            {
                throw new ArgumentException(e.Message, e);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        /// <summary>Loads the scene, by name or path, at the end of the frame.</summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) { Host.Request(sceneName); }
    }
}
