/*
 * Stand-in for the Unity engine, not Unity itself: only the members that src/ calls, doing their
 * real work. Objects and components, find by name and tag, the frame loop (Awake, Start, Update,
 * coroutines, LateUpdate, OnGUI), scenes that the host registers by index, PlayerPrefs kept in a
 * file of the data folder, placeholder sprites, and sound and particles that only keep their
 * playing state. Engine is the host's side: it registers scenes, steps frames and taps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;
        public virtual string name { get { return objectName; } set { objectName = value; } }

        /// <summary>
        /// Only the root object and its own components are copied, member by member, and its child
        /// objects are left out, whereas Unity's Instantiate copies the whole hierarchy and points
        /// references inside it at the copies.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original is Component c ? c.gameObject : original as GameObject;
            GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            copy.SetActive(source.activeSelf);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component part in source.components.Where(p => !(p is Transform)))
            {
                Component clone = (Component)part.MemberwiseClone();
                clone.gameObject = copy;
                clone.awoken = clone.started = false;
                if (clone is MonoBehaviour mb) mb.coroutines = new List<Coroutine>();
                copy.components.Add(clone);
            }
            Engine.Wake(copy);
            return original is Component ? (T)(Object)copy.components[source.components.IndexOf((Component)(Object)original)] : (T)(Object)copy;
        }

        /// <summary>
        /// Here the object is destroyed at once and no OnDestroy is sent; Unity sends OnDestroy and
        /// destroys the object only at the end of the current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go) go.DestroyAll();
            else if (obj is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
            else if (obj != null) obj.destroyed = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj is Component c ? c.gameObject : obj as GameObject;
            go.kept = true;
        }

        public override string ToString() { return name; }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            all.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        /// <summary>
        /// OnEnable and OnDisable are never sent here, whereas Unity sends them whenever an object
        /// or script is switched on or off; here only the first activation sends Awake.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            if (value && !Engine.loading) Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T part = new T { gameObject = this };
            components.Add(part);
            if (!Engine.loading) Engine.Wake(this);
            return part;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        /// <summary>
        /// Inactive children are searched too, unlike Unity, where the default call returns only a
        /// component found on an active object.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform child in transform.children)
            {
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        internal void DestroyAll()
        {
            destroyed = true;
            all.Remove(this);
            foreach (Component part in components) part.destroyed = true;
            foreach (Transform child in transform.children.ToList()) child.gameObject.DestroyAll();
            if (transform.parent != null) transform.parent.children.Remove(transform);
        }

        public static GameObject Find(string name) { return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }

        /// <summary>
        /// A tag that was never defined just finds nothing here; Unity throws for a tag that is not
        /// in its tag list.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return all.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine(routine, this);
            coroutines.Add(co);
            co.Resume();
            return co;
        }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame : YieldInstruction { }

    public class Coroutine : YieldInstruction
    {
        readonly IEnumerator routine;
        readonly MonoBehaviour owner;
        internal bool done, atEndOfFrame;
        float until;
        int frame;
        Coroutine inner;

        internal Coroutine(IEnumerator routine, MonoBehaviour owner) { this.routine = routine; this.owner = owner; }

        internal bool Ready(bool endOfFrame)
        {
            if (done) return false;
            if (owner.destroyed || !owner.gameObject.activeInHierarchy) { done = true; return false; }
            if (inner != null) return !endOfFrame && inner.done;
            if (atEndOfFrame) return endOfFrame;
            return !endOfFrame && Time.frameCount > frame && Time.time >= until;
        }

        internal void Resume()
        {
            inner = null;
            atEndOfFrame = false;
            if (!routine.MoveNext()) { done = true; return; }
            object current = routine.Current;
            frame = Time.frameCount;
            until = current is WaitForSeconds w ? Time.time + w.seconds : 0f;
            atEndOfFrame = current is WaitForEndOfFrame;
            inner = current as Coroutine ?? (current is IEnumerator nested ? owner.StartCoroutine(nested) : null);
            if (current is WaitForSeconds) frame = -1;
        }
    }

    /// <summary>The host's side of the engine: scenes by index, the frame step, taps and quitting.</summary>
    public static class Engine
    {
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static bool loading;
        internal static AsyncOperation pending;
        public static readonly List<Exception> Errors = new List<Exception>();
        public static int CurrentScene { get; private set; } = -1;
        public static bool QuitRequested { get; internal set; }
        public const float FrameTime = 1f / 30f;

        public static void RegisterScene(int index, Action build) { scenes[index] = build; }

        /// <summary>Drops every object and restarts time, as a fresh start of the game with this data folder.</summary>
        public static void Reset(string dataFolder)
        {
            foreach (GameObject go in GameObject.all.ToList()) go.DestroyAll();
            Application.dataPath = Path.GetFullPath(dataFolder);
            Directory.CreateDirectory(Application.dataPath);
            PlayerPrefs.Reload();
            Time.time = 0f; Time.frameCount = 0; pending = null; QuitRequested = false; CurrentScene = -1;
            Errors.Clear();
        }

        public static void Load(int index)
        {
            foreach (GameObject go in GameObject.all.Where(g => !g.kept).ToList()) go.DestroyAll();
            CurrentScene = index;
            loading = true;
            try { scenes[index](); }
            finally { loading = false; }
            foreach (GameObject go in GameObject.all.ToList()) Wake(go);
        }

        /// <summary>Keeps an object out of the scene, as a prefab asset that Instantiate copies.</summary>
        public static GameObject Prefab(GameObject go) { GameObject.all.Remove(go); go.kept = true; return go; }

        /// <summary>The screen is tapped: Input.GetMouseButtonDown(0) is true in the next frame.</summary>
        public static void Tap() { Input.tapped = true; }

        internal static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component part in go.components.ToList().Where(p => !p.awoken))
            {
                part.awoken = true;
                Send(part, "Awake");
            }
            foreach (Transform child in go.transform.children.ToList()) Wake(child.gameObject);
        }

        static IEnumerable<MonoBehaviour> Running()
        {
            return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(m => !m.destroyed).ToList();
        }

        public static void Step()
        {
            Time.frameCount++;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.down = Input.tapped;
            Input.tapped = false;
            foreach (MonoBehaviour m in Running().Where(m => m.enabled && !m.started))
            {
                m.started = true;
                Send(m, "Start");
            }
            foreach (MonoBehaviour m in Running().Where(m => m.enabled && m.started)) Send(m, "Update");
            RunCoroutines(false);
            foreach (MonoBehaviour m in Running().Where(m => m.enabled && m.started)) Send(m, "LateUpdate");
            // OnGUI is sent once a frame here; Unity can call it several times a frame, once for
            // each GUI event.
            foreach (MonoBehaviour m in Running().Where(m => m.enabled && m.started)) Send(m, "OnGUI");
            RunCoroutines(true);
            if (pending != null && pending.allowSceneActivation)
            {
                AsyncOperation op = pending;
                pending = null;
                Load(op.scene);
                op.isDone = true;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (MonoBehaviour m in Running())
            {
                foreach (Coroutine co in m.coroutines.ToList().Where(c => c.Ready(endOfFrame)))
                    Guard(co.Resume);
                m.coroutines.RemoveAll(c => c.done);
            }
        }

        static void Send(Component part, string message)
        {
            Type type = part.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[(type, message)] = method;
            }
            if (method != null) Guard(() => method.Invoke(part, null));
        }

        /// <summary>As Unity does, an exception in a script is logged and the frame goes on.</summary>
        static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e;
                Errors.Add(inner);
                Console.Error.WriteLine(inner);
            }
        }

        /// <summary>Fills a component's unassigned public fields of engine and UI pack types with fresh
        /// objects, as a scene's serialized fields would be: each a child object named after its field.
        /// Links to the game's own scripts are left to the host.</summary>
        public static void Fill(Component part)
        {
            foreach (FieldInfo field in part.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (field.GetValue(part) != null) continue;
                Type type = field.FieldType;
                object value = null;
                bool engineType = type.Namespace != null && type.Namespace.StartsWith("UnityEngine") || type == typeof(UITab) || type == typeof(UILoadingBar);
                if (!engineType) continue;
                if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
                {
                    GameObject child = new GameObject(field.Name);
                    child.transform.parent = part.transform;
                    value = type == typeof(GameObject) ? child : typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(child, null);
                }
                else if (type == typeof(Material) || type == typeof(Audio.AudioMixer)) value = Activator.CreateInstance(type);
                else if (type == typeof(Sprite)) value = Resources.Load<Sprite>(field.Name);
                if (value != null) field.SetValue(part, value);
            }
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal int scene;
        public bool allowSceneActivation = true;
        public bool isDone { get; internal set; }
    }

    public static class Time
    {
        /// <summary>
        /// Each frame here lasts exactly FrameTime times timeScale, whatever the real time, while
        /// Unity's deltaTime is the measured length of the last frame.
        /// </summary>
        public static float deltaTime { get; internal set; } = Engine.FrameTime;
        public static float time { get; internal set; }
        public static float timeScale = 1f;
        public static int frameCount { get; internal set; }
    }

    public static class Input
    {
        internal static bool tapped, down;
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
    }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

    public static class Application
    {
        /// <summary>
        /// Setting this changes nothing here, since Step always advances one FrameTime; Unity paces
        /// its frames by it.
        /// </summary>
        public static int targetFrameRate = -1;
        /// <summary>
        /// Always LinuxPlayer, whatever the machine, where Unity reports the platform it actually
        /// runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static string dataPath { get; internal set; } = Path.GetFullPath(Environment.GetEnvironmentVariable("GAME_DATA") ?? "data");
        /// <summary>
        /// Unity gives each user a separate writable folder here; in this version it is the same as
        /// dataPath, so saves land beside PlayerPrefs.txt.
        /// </summary>
        public static string persistentDataPath { get { return dataPath; } }
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
        public static void Quit() { Engine.QuitRequested = true; }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class Screen
    {
        public static int sleepTimeout;
        public static int width = 1280;
        public static int height = 720;
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string File_ { get { return Path.Combine(Application.dataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(File_))
                        foreach (string line in File.ReadAllLines(File_))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n");
                        }
                }
                return values;
            }
        }

        internal static void Reload() { values = null; }

        /// <summary>
        /// Each change rewrites the whole text file at once; Unity keeps prefs in memory and writes
        /// them to its platform store on Save or on quit.
        /// </summary>
        static void Set(string key, string value)
        {
            Values[key] = value;
            Directory.CreateDirectory(Application.dataPath);
            File.WriteAllLines(File_, Values.Select(p => p.Key + "\t" + p.Value.Replace("\n", "\\n")));
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void SetInt(string key, int value) { Set(key, "i:" + value); }
        public static void SetString(string key, string value) { Set(key, "s:" + value); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out string v) && v.StartsWith("i:") ? int.Parse(v.Substring(2)) : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out string v) && v.StartsWith("s:") ? v.Substring(2) : defaultValue;
        }

        public static void DeleteAll()
        {
            Values.Clear();
            File.Delete(File_);
        }

        /// <summary>Every key as the host prints it.</summary>
        public static IEnumerable<string> Dump() { return Values.OrderBy(p => p.Key).Select(p => p.Key + " = " + p.Value.Substring(2)); }
    }

    public static class Resources
    {
        /// <summary>Art is not there: a blank placeholder with the asked name, one unit square.</summary>
        public static T Load<T>(string path) where T : Object, new()
        {
            // Unity returns null when no asset is at the path; here any path gives a new object,
            // so a load never fails.
            return new T { name = path.Substring(path.LastIndexOf('/') + 1) };
        }
    }

    public class Sprite : Object
    {
        public Bounds bounds = new Bounds(Vector3.zero, new Vector3(1, 1, 0));
    }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public Color GetColor(string property) { return colors.TryGetValue(property, out Color c) ? c : new Color(1, 1, 1, 1); }
        public void SetColor(string property, Color color) { colors[property] = color; }
        public void SetTextureOffset(string property, Vector2 offset) { offsets[property] = offset; }
        public Vector2 GetTextureOffset(string property) { return offsets.TryGetValue(property, out Vector2 o) ? o : Vector2.zero; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    /// <summary>Sound and particles are silent; each plays for a set length of game time unless looping.</summary>
    public class Playable : Behaviour
    {
        public bool loop;
        public float length = 1f;
        bool playing;
        float started;
        public bool isPlaying { get { return playing && (loop || Time.time < started + length); } }
        public void Play() { playing = true; started = Time.time; }
        public void Stop() { playing = false; }
    }

    public class AudioSource : Playable { }

    public class ParticleSystem : Playable { }

    public class Canvas : Behaviour { }

    public class GUIStyleState { public Color textColor; }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public static class GUI
    {
        /// <summary>Nothing is drawn here.</summary>
        public static void Label(Rect position, string text, GUIStyle style) { }
    }

    public static class Social
    {
        public static ILocalUser localUser { get { return GooglePlayGames.PlayGamesPlatform.Instance.localUser; } }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress(achievementID, progress, callback); }
        public static void ReportScore(long score, string board, Action<bool> callback) { GooglePlayGames.PlayGamesPlatform.Instance.ReportScore(score, board, callback); }
        public static void ShowAchievementsUI() { GooglePlayGames.PlayGamesPlatform.Instance.ShowAchievementsUI(); }
    }

    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene changes at the end of the frame, as in Unity.</summary>
        public static void LoadScene(int index) { Engine.pending = new AsyncOperation { scene = index }; }

        public static AsyncOperation LoadSceneAsync(int index)
        {
            Engine.pending = new AsyncOperation { scene = index };
            return Engine.pending;
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        /// <summary>
        /// Any name is taken and true comes back here, and GetFloat answers false until that name
        /// has been set; Unity returns false for a name that the mixer does not expose.
        /// </summary>
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        public bool GetFloat(string name, out float value) { return values.TryGetValue(name, out value); }
    }
}

namespace UnityEngine.Advertisements
{
    /// <summary>src/ only names this namespace (MainPlanets); no ad is shown.</summary>
    internal static class Advertisement { }
}
