// Stand-in for the Unity player (UnityEngine is not on these machines): the player loop (with Start
// coroutines), time, pointer input, screen, PlayerPrefs, Application.LoadLevel and GUI labels. `Engine`
// is the part a host calls: it registers the scenes it builds, runs frames and gives the pointer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
        static string levelToLoad;

        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static readonly List<string> BuildOrder = new List<string>();
        public static readonly List<string> Errors = new List<string>();
        public static TextWriter Log;
        // true while the frame is drawn: only then does the stand-in screen hold it
        internal static bool InDrawnFrame { get; private set; }

        public static IEnumerable<GameObject> SceneObjects { get { return scene.ToArray(); } }

        internal static void Register(GameObject go) { scene.Add(go); }

        // takes an object and its children out of the scene: a prefab that Instantiate copies
        public static GameObject MakePrefab(GameObject go)
        {
            go.isAsset = true;
            scene.RemoveAll(o => ReferenceEquals(o, go));
            foreach (Transform child in go.transform.children) MakePrefab(child.gameObject);
            return go;
        }

        // ends the scene (OnDestroy runs) and has the host build the named one
        public static void Load(string sceneName)
        {
            foreach (GameObject go in scene.ToArray())
                if (go.transform.parent == null) QueueDestroy(go);
            FlushDestroyed();
            scene.Clear();
            Application.loadedLevelName = sceneName;
            Scenes[sceneName]();
            foreach (GameObject go in scene)
                foreach (AudioSource a in go.components.FindAll(c => c is AudioSource))
                    if (a.playOnAwake && a.enabled) a.Play();
        }

        internal static void LoadAtEndOfFrame(string sceneName) { levelToLoad = sceneName; }

        public static void Press(Vector3 screenPoint) { Input.Set(screenPoint, true, false); }
        public static void Release(Vector3 screenPoint) { Input.Set(screenPoint, false, true); }

        // one frame: Start for new behaviours, Update, LateUpdate, OnGUI, the drawn frame's coroutines,
        // then destroys and level load
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            GameObject[] objects = scene.ToArray();
            foreach (MonoBehaviour b in Behaviours(objects))
                if (!b.started && b.enabled)
                {
                    b.started = true;
                    if (Call(b, "Start", null) is IEnumerator routine) Resume(b, routine);
                }
            // OnGUI runs once a frame here, while Unity calls it one or more times per frame for
            // its layout and repaint events.
            foreach (string message in new[] { "Update", "LateUpdate", "OnGUI" })
            {
                if (message == "OnGUI") GUI.Labels.Clear();
                foreach (MonoBehaviour b in Behaviours(objects))
                    if (b.started && b.enabled && !b.destroyed) Call(b, message, null);
            }
            InDrawnFrame = true;
            foreach (KeyValuePair<MonoBehaviour, IEnumerator> c in coroutines.ToArray())
            {
                coroutines.Remove(c);
                if (!c.Key.destroyed) Resume(c.Key, c.Value);
            }
            InDrawnFrame = false;
            FlushDestroyed();
            foreach (GameObject go in scene)
                foreach (AudioSource a in go.components.FindAll(c => c is AudioSource))
                    if (a.isPlaying) a.Tick(deltaTime);
            Input.EndFrame();
            if (levelToLoad != null)
            {
                string next = levelToLoad;
                levelToLoad = null;
                Load(next);
            }
        }

        // a coroutine (an IEnumerator Start) runs to its next yield; each yield (WaitForEndOfFrame) goes on
        // at the end of the frame, once it is drawn
        static void Resume(MonoBehaviour b, IEnumerator routine)
        {
            try
            {
                // What a coroutine yields is not looked at: every yield goes on at the end of a
                // frame. In Unity only WaitForEndOfFrame does that, yield null resumes after the
                // next Update and WaitForSeconds waits its time.
                if (routine.MoveNext()) coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(b, routine));
            }
            catch (Exception e)
            {
                Errors.Add(b.GetType().Name + " coroutine: " + e);
                Log?.WriteLine(e);
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours(GameObject[] objects)
        {
            foreach (GameObject go in objects)
                if (!go.destroyed)
                    foreach (Component c in go.components.ToArray())
                        if (c is MonoBehaviour b) yield return b;
        }

        internal static void QueueDestroy(Object obj)
        {
            if (Object.IsNull(obj) || obj.destroyQueued) return;
            obj.destroyQueued = true;
            destroyQueue.Add(obj);
        }

        static void FlushDestroyed()
        {
            while (destroyQueue.Count > 0)
            {
                Object obj = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                if (obj is GameObject go) DestroyTree(go);
                else if (obj is Component c) DestroyComponent(c);
                else obj.destroyed = true;
            }
        }

        static void DestroyTree(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
            foreach (Component c in go.components.ToArray()) DestroyComponent(c);
            go.transform.SetParentLocal(null);
            go.destroyed = true;
            scene.RemoveAll(o => ReferenceEquals(o, go));
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            // OnDestroy reaches only behaviours that have started, so one destroyed before its
            // first frame gets none; Unity calls it on any component whose object was active.
            if (c is MonoBehaviour b && b.started) Call(b, "OnDestroy", null);
            c.destroyed = true;
            if (!(c is Transform)) c.gameObject.components.RemoveAll(o => ReferenceEquals(o, c));
        }

        // calls a method by name, private ones and those of base classes too, with or without its argument
        internal static object Call(Component target, string methodName, object value)
        {
            MethodInfo method = FindMethod(target.GetType(), methodName);
            if (method == null) return null;
            object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Exception inner = e.InnerException ?? e;
                Errors.Add(target.GetType().Name + "." + methodName + ": " + inner);
                Log?.WriteLine(inner);
                return null;
            }
        }

        static MethodInfo FindMethod(Type type, string methodName)
        {
            string key = type.FullName + ":" + methodName;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == methodName && m.GetParameters().Length <= 1)
                    {
                        found = m;
                        break;
                    }
            methods[key] = found;
            return found;
        }
    }

    public sealed class WaitForEndOfFrame { }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Input
    {
        static bool down, up;
        public static Vector3 mousePosition { get; private set; }

        /// <summary>
        /// Only button 0 ever reports a press here; Unity also tracks buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

        internal static void Set(Vector3 position, bool pressed, bool released)
        {
            mousePosition = position;
            down = pressed;
            up = released;
        }
        internal static void EndFrame() { down = up = false; }
    }

    public static class Screen
    {
        public static int width = 854;
        public static int height = 480;
        // what the stand-in screen shows, row by row from the bottom; black where the host drew nothing
        public static Color[] pixels;

        internal static Color GetPixel(int x, int y)
        {
            int i = y * width + x;
            return pixels != null && i >= 0 && i < pixels.Length ? pixels[i] : Color.black;
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        public static void LoadLevel(string name) { Engine.LoadAtEndOfFrame(name); }
        public static void LoadLevel(int index) { Engine.LoadAtEndOfFrame(Engine.BuildOrder[index]); }
    }

    public static class GUI
    {
        public static readonly List<string> Labels = new List<string>();
        public static void Label(Rect position, string text) { Labels.Add(text); }
    }

    // kept in a file between runs, as Unity keeps them; with no file set they live in memory only
    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, string> values = new SortedDictionary<string, string>();
        static string file;

        public static IDictionary<string, string> All { get { return values; } }

        public static void Open(string path)
        {
            file = path;
            values.Clear();
            if (path == null || !File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
            }
        }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            return values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
        }
        public static void SetInt(string key, int value) { values[key] = value.ToString(); }
        public static string GetString(string key) { return values.TryGetValue(key, out string v) ? v : ""; }
        /// <summary>
        /// Line breaks become spaces so each pair stays on one line of the file; Unity stores the
        /// string as given.
        /// </summary>
        public static void SetString(string key, string value) { values[key] = value.Replace("\n", " "); }

        public static void Save()
        {
            if (file == null) return;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            var lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in values) lines.Add(pair.Key + "\t" + pair.Value);
            File.WriteAllLines(file, lines);
        }
    }
}
