// Stand-in for the Unity engine (UnityEngine): the frame loop, scenes, time, input, application,
// resources and saved preferences. Host's members are for the host (the example and the tests) only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        // The host's: the scenes' builders, by build index.
        public static Action[] Scenes = new Action[0];
        // The host's: exceptions thrown by the scripts' messages, logged and gone past, as Unity does.
        public static List<Exception> Errors = new List<Exception>();
        // The host's: one-shot sounds played since the host last emptied the list.
        public static List<string> OneShots = new List<string>();

        internal class Invocation { public string name; public double at; public float rate; }
        internal class Routine { public IEnumerator body; public double wake; public int frame; }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static double now, fixedNow;
        static int frame, loading, pendingScene = -1;
        static List<GameObject> created;
        static List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        // The host's: the platform the game believes it runs on.
        public static RuntimePlatform Platform { get { return Application.platform; } set { Application.platform = value; } }

        // The host's: the file that keeps PlayerPrefs.
        public static string SaveFile { set { PlayerPrefs.Open(value); } }

        // The host's: registers a prefab under Resources "Prefabs/<name>"; it never wakes and survives scene loads.
        public static void Prefab(GameObject prefab)
        {
            MarkAsset(prefab);
            Resources.cache["Prefabs/" + prefab.name + "|" + typeof(GameObject)] = prefab;
        }

        static void MarkAsset(GameObject go)
        {
            go.asset = true;
            objects.Remove(go);
            if (created != null)
                created.Remove(go);
            foreach (Transform child in go.transform.children)
                MarkAsset(child.gameObject);
        }

        // The host's: a key held for the next frame.
        public static void Press(KeyCode key) { keysDown.Add(key); }

        // The host's: frames at 60 a second for a span of simulated time.
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds * 60f); i > 0; i--)
                Frame();
        }

        // The host's: everything back to its first state, between tests.
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                go.destroyed = true;
            objects.Clear();
            doomed.Clear();
            keysDown.Clear();
            keysUp.Clear();
            Errors.Clear();
            OneShots.Clear();
            Resources.cache.Clear();
            SceneManager.Clear();
            now = fixedNow = 0;
            frame = 0;
            pendingScene = -1;
        }

        public static void Frame()
        {
            frame++;
            now += 1.0 / 60.0;
            // Start runs once, before the behaviour's first FixedUpdate or Update.
            foreach (MonoBehaviour b in Behaviours())
                if (Live(b) && !b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            Time.deltaTime = Time.fixedDeltaTime;
            while (fixedNow + Time.fixedDeltaTime <= now + 1e-9)
            {
                fixedNow += Time.fixedDeltaTime;
                foreach (MonoBehaviour b in Behaviours())
                    if (Live(b) && b.started)
                        Send(b, "FixedUpdate");
                Physics.Step();
            }
            Time.deltaTime = 1f / 60f;
            foreach (MonoBehaviour b in Behaviours())
                if (Live(b) && b.started)
                    Send(b, "Update");
            foreach (MonoBehaviour b in Behaviours())
            {
                foreach (Invocation i in b.invokes.ToArray())
                    if (i.at <= now + 1e-9 && !b.destroyed && b.invokes.Contains(i))
                    {
                        if (i.rate > 0)
                            i.at += i.rate;
                        else
                            b.invokes.Remove(i);
                        Send(b, i.name);
                    }
                foreach (Routine r in b.routines.ToArray())
                    if (r.frame < frame && r.wake <= now + 1e-9 && b.routines.Contains(r))
                        Step(b, r);
            }
            foreach (var d in doomed.Where(d => d.Value <= now + 1e-9).ToList())
            {
                doomed.Remove(d);
                DestroyNow(d.Key);
            }
            if (pendingScene >= 0)
            {
                int scene = pendingScene;
                pendingScene = -1;
                Load(scene);
            }
            keysUp = keysDown;
            keysDown = new HashSet<KeyCode>();
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return objects.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
        }

        static bool Live(MonoBehaviour b)
        {
            return !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy;
        }

        internal static void Step(MonoBehaviour b, Routine r)
        {
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more)
            {
                b.routines.Remove(r);
                return;
            }
            // Only WaitForSeconds is honoured. Any other yielded value, or null, resumes the
            // routine on the next frame.
            var wait = r.body.Current as WaitForSeconds;
            r.frame = frame;
            r.wake = now + (wait == null ? 0 : wait.seconds);
        }

        internal static void Created(GameObject go)
        {
            objects.Add(go);
            if (loading > 0)
                created.Add(go);
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (b.awoken || b.gameObject.asset || loading > 0)
                return;
            b.awoken = true;
            Send(b, "Awake");
            if (b.enabled)
                Send(b, "OnEnable");
        }

        // The object's own behaviours, as it becomes active or inactive in the hierarchy.
        internal static void Enable(GameObject go, bool on)
        {
            if (go.asset || loading > 0)
                return;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (on && !b.awoken)
                    Wake(b);
                else if (b.awoken && b.enabled)
                    Send(b, on ? "OnEnable" : "OnDisable");
                if (!on)
                    b.routines.Clear();
            }
        }

        internal static void Activate(GameObject go, bool on)
        {
            Enable(go, on);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf)
                    Activate(child.gameObject, on);
        }

        internal static void Send(Component c, string name, object arg = null)
        {
            MethodInfo m = Find(c.GetType(), name);
            if (m == null)
                return;
            try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        static void Report(Exception e)
        {
            Errors.Add(e);
            Console.Error.WriteLine("Exception: " + e);
        }

        static MethodInfo Find(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo found;
            if (methods.TryGetValue(key, out found))
                return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return methods[key] = found;
        }

        internal static void Destroy(Object obj, float t)
        {
            doomed.Add(new KeyValuePair<Object, double>(obj, now + t));
        }

        /// <summary>
        /// A destroyed object gets OnDisable but no OnDestroy message, unlike Unity, which sends
        /// OnDestroy.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            if (obj == null)
                return;
            var go = obj as GameObject;
            if (go == null)
            {
                var c = (Component)obj;
                if (c is MonoBehaviour && Live((MonoBehaviour)c))
                    Send(c, "OnDisable");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            if (go.activeInHierarchy)
                Activate(go, false);
            go.transform.SetParent(null, false);
            Doom(go);
        }

        static void Doom(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component c in go.components)
                c.destroyed = true;
            foreach (Transform child in go.transform.children)
                Doom(child.gameObject);
        }

        internal static void LoadScene(int index) { pendingScene = index; }

        // Every object not kept is destroyed, the scene is built, its objects wake, then sceneLoaded fires.
        static void Load(int index)
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.keep && !go.destroyed)
                    DestroyNow(go);
            SceneManager.active = index;
            created = new List<GameObject>();
            loading++;
            Scenes[index]();
            loading--;
            foreach (GameObject go in created)
                if (!go.destroyed && go.activeInHierarchy)
                    Enable(go, true);
            created = null;
            SceneManager.Loaded(index);
        }
    }

    public static class Time
    {
        public static float deltaTime = 1f / 60f;
        public static float fixedDeltaTime = 0.02f;
    }

    public enum KeyCode { Space, Escape, UpArrow, RightArrow, LeftArrow, F4, Mouse0 }

    public static class Input
    {
        /// <summary>
        /// GetKey checks the same one-frame set as GetKeyDown, so a key reads as held only on the
        /// frame after Host.Press, unlike Unity, where GetKey stays true for as long as the key is
        /// held.
        /// </summary>
        public static bool GetKey(KeyCode key) { return Host.keysDown.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return Host.keysDown.Contains(key); }
        /// <summary>
        /// GetKeyUp is true on the frame after a pressed key's one frame ends, unless the key was
        /// pressed again. There is no real release.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) { return Host.keysUp.Contains(key) && !Host.keysDown.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return Host.keysDown.Contains(KeyCode.Mouse0 + button); }
    }

    public enum RuntimePlatform { WindowsEditor, Android }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
        public static int targetFrameRate;
        /// <summary>
        /// dataPath is the program's own folder, unlike Unity, where it points at the game's data
        /// or Assets folder.
        /// </summary>
        public static string dataPath = AppContext.BaseDirectory;
        /// <summary>
        /// Only a log line is written and superSize is ignored, unlike Unity, which saves an image
        /// file.
        /// </summary>
        public static void CaptureScreenshot(string filename, int superSize) { Debug.Log("Screenshot " + filename); }
    }

    public static class Screen
    {
        /// <summary>
        /// The height is fixed, unlike Unity, which reports the real screen or window height.
        /// </summary>
        public static int height = 1280;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        /// <summary>
        /// Break does nothing here, unlike Unity, where it pauses the editor.
        /// </summary>
        public static void Break() { }
    }

    public static class Resources
    {
        internal static Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        // Text files give TextAsset, images Sprite, sounds AudioClip, named after the file; prefabs come from the host.
        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = path + "|" + systemTypeInstance;
            Object asset;
            if (cache.TryGetValue(key, out asset))
                return asset;
            string dir = Path.GetDirectoryName(Path.Combine(Root, path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            // A GameObject is never read from disk. Only prefabs registered through Host.Prefab
            // are found, and others give null.
            if (file == null || systemTypeInstance == typeof(GameObject))
                return null;
            string name = Path.GetFileNameWithoutExtension(file);
            if (systemTypeInstance == typeof(TextAsset))
                asset = new TextAsset(File.ReadAllText(file));
            else if (systemTypeInstance == typeof(Sprite))
                asset = new Sprite();
            else
                asset = new AudioClip();
            asset.name = name;
            return cache[key] = asset;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir))
                return new T[0];
            return Directory.GetFiles(dir).OrderBy(f => f)
                .Select(f => Load<T>(path + "/" + Path.GetFileNameWithoutExtension(f))).ToArray();
        }
    }

    public static class PlayerPrefs
    {
        static string file;
        static Dictionary<string, int> values = new Dictionary<string, int>();

        internal static void Open(string path)
        {
            file = path;
            values = File.Exists(path)
                ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                : new Dictionary<string, int>();
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int v;
            return values.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            // Each SetInt rewrites the whole file at once, unlike Unity, which keeps changes until
            // PlayerPrefs.Save or quitting. Only ints are stored.
            if (file != null)
                File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public int buildIndex; }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        internal static int active;
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        // Takes effect at the end of the current frame, as in Unity.
        public static void LoadScene(int sceneBuildIndex) { Host.LoadScene(sceneBuildIndex); }
        public static Scene GetActiveScene() { return new Scene { buildIndex = active }; }

        internal static void Loaded(int index)
        {
            if (sceneLoaded != null)
                sceneLoaded(GetActiveScene(), LoadSceneMode.Single);
        }

        internal static void Clear() { sceneLoaded = null; active = 0; }
    }
}
