/*
 * Stand-in for the Unity engine's runtime (not Unity itself): frames counted in game time,
 * coroutines and Invoke, scenes built by code the host registers, PlayerPrefs in a text file,
 * Resources, Application, Debug, Input, Screen, an orthographic Camera and simple 2D colliders.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// Every frame here lasts this fixed step and Step adds it to time, unlike Unity, where
        /// deltaTime follows the real length of each frame.
        /// </summary>
        public static float deltaTime { get; internal set; } = 0.02f;
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private readonly float until;
        /// <summary>
        /// This waits on game time (Time.time), unlike Unity, where WaitForSecondsRealtime counts
        /// unscaled real time.
        /// </summary>
        public WaitForSecondsRealtime(float time) { until = Time.time + time; }
        public override bool keepWaiting { get { return Time.time < until - 1e-4f; } }
    }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingFor;
        internal float resumeAt;
        internal bool stopped;
        internal bool done;
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        internal int framesWaited;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }

    internal static partial class Engine
    {
        internal static readonly List<Coroutine> Routines = new List<Coroutine>();
        private class Invocation { public MonoBehaviour owner; public string method; public float at; public float repeat; }
        private static readonly List<Invocation> invocations = new List<Invocation>();
        internal static readonly List<string> BuildList = new List<string>();
        internal static readonly Dictionary<string, Action> SceneBuilders = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Object> Prefabs = new Dictionary<string, Object>();
        internal static int ActiveHandle = 1;
        internal static string ActiveName = "";
        private static int nextHandle = 2;
        internal static AsyncOperation PendingLoad;
        internal static bool Quit;
        private static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            Routines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopRoutines(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (var co in Routines)
                if (co.owner == (object)owner && (routine == null || co.stack.Contains(routine))) co.stopped = true;
        }

        private static bool Waiting(Coroutine co)
        {
            switch (co.waitingFor)
            {
                case null: return false;
                case WaitForSeconds _: return Time.time < co.resumeAt - 1e-4f;
                case Coroutine inner: return !inner.done && !inner.stopped;
                case AsyncOperation op: return !op.isDone;
                case CustomYieldInstruction custom: return custom.keepWaiting;
                default: return false;
            }
        }

        /// <summary>Runs a coroutine until its next yield that waits.</summary>
        private static void Advance(Coroutine co)
        {
            while (!co.stopped && !co.done)
            {
                if (co.owner.destroyed) { co.stopped = true; return; }
                var top = co.stack.Peek();
                if (!top.MoveNext())
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { co.done = true; return; }
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { co.stack.Push(nested); continue; }
                co.waitingFor = y;
                if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
                return;
            }
        }

        private static void RunRoutines()
        {
            foreach (var co in Routines.ToList())
            {
                if (co.stopped || co.done || Waiting(co)) continue;
                co.waitingFor = null;
                Advance(co);
            }
            Routines.RemoveAll(c => c.stopped || c.done);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invocations.Add(new Invocation { owner = owner, method = method, at = Time.time + time, repeat = repeat });
        }
        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            invocations.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
        }

        private static void RunInvokes()
        {
            foreach (var inv in invocations.ToList())
            {
                if (!invocations.Contains(inv) || inv.at > Time.time + 1e-4f) continue;
                if (inv.owner.destroyed) { invocations.Remove(inv); continue; }
                if (inv.repeat > 0) inv.at += inv.repeat;
                else invocations.Remove(inv);
                if (inv.owner.isActiveAndEnabled || inv.repeat <= 0) Send(inv.owner, inv.method, null);
            }
        }

        private static List<Behaviour> ActiveBehaviours()
        {
            var list = new List<Behaviour>();
            foreach (var go in LiveObjects())
                if (go.activeInHierarchy)
                    foreach (var c in go.components.ToList())
                        if (c is Behaviour mb && mb.enabled && mb.awoken && !mb.destroyed) list.Add(mb);
            return list;
        }

        /// <summary>One frame: Start, FixedUpdate and triggers, Update, Invoke, coroutines, destroys, scene loads.</summary>
        internal static void Step()
        {
            Time.time += Time.deltaTime;
            for (int pass = 0; pass < 10; pass++)
            {
                var starting = ActiveBehaviours().Where(b => !b.started).ToList();
                if (starting.Count == 0) break;
                foreach (var b in starting)
                {
                    if (b.started || !b.isActiveAndEnabled || b.destroyed) continue;
                    b.started = true;
                    Send(b, "Start", null);
                }
            }
            foreach (var b in ActiveBehaviours()) if (b.started && b.isActiveAndEnabled) Send(b, "FixedUpdate", null);
            CheckTriggers();
            foreach (var b in ActiveBehaviours()) if (b.started && b.isActiveAndEnabled) Send(b, "Update", null);
            RunInvokes();
            RunRoutines();
            foreach (var b in ActiveBehaviours()) if (b.started && b.isActiveAndEnabled) Send(b, "LateUpdate", null);
            RunDestroys();
            Input.EndFrame();
            ProcessSceneLoad();
        }

        /// <summary>The enabled colliders of active objects: what triggers and casts can touch.</summary>
        internal static IEnumerable<Collider2D> ActiveColliders()
        {
            return LiveObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled && !c.destroyed);
        }

        private static void CheckTriggers()
        {
            var colliders = ActiveColliders().ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var a = colliders[i];
                    var b = colliders[j];
                    if ((!a.isTrigger && !b.isTrigger) || a.gameObject == b.gameObject || !a.Overlaps(b)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    // Only OnTriggerEnter2D is sent, never OnTriggerStay2D or OnTriggerExit2D as
                    // in Unity, and the pair needs no Rigidbody2D, which Unity requires on at
                    // least one side.
                    a.gameObject.SendMessage("OnTriggerEnter2D", b, SendMessageOptions.DontRequireReceiver);
                    b.gameObject.SendMessage("OnTriggerEnter2D", a, SendMessageOptions.DontRequireReceiver);
                }
            touching.Clear();
            touching.UnionWith(now);
        }

        private static void ProcessSceneLoad()
        {
            var op = PendingLoad;
            if (op == null) return;
            op.framesWaited++;
            if (!op.allowSceneActivation || op.framesWaited < 2)
            {
                op.progress = 0.9f;
                return;
            }
            PendingLoad = null;
            LoadSceneNow(op.sceneName);
            op.progress = 1f;
            op.isDone = true;
        }

        internal static void LoadSceneNow(string name)
        {
            if (!SceneBuilders.ContainsKey(name))
                throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            var old = new Scene(ActiveHandle);
            foreach (var go in LiveObjects().Where(g => g.transform.parent == null && g.sceneHandle == ActiveHandle)) DestroyNow(go);
            SceneManager.RaiseUnloaded(old);
            ActiveHandle = nextHandle++;
            ActiveName = name;
            Build(SceneBuilders[name]);
            SceneManager.RaiseLoaded(new Scene(ActiveHandle), LoadSceneMode.Single);
        }

        /// <summary>Runs scene-building code, then wakes what it made, as a scene's load does.</summary>
        internal static void Build(Action build)
        {
            var before = new HashSet<GameObject>(All);
            DeferAwake = true;
            try { build?.Invoke(); }
            finally { DeferAwake = false; }
            foreach (var go in All.Where(g => !before.Contains(g) && g.transform.parent == null).ToList())
                if (go.activeInHierarchy) Activate(go);
        }

        internal static void Reset()
        {
            foreach (var go in All.ToList()) go.destroyed = true;
            All.Clear();
            Routines.Clear();
            invocations.Clear();
            pendingDestroys.Clear();
            touching.Clear();
            BuildList.Clear();
            SceneBuilders.Clear();
            Prefabs.Clear();
            PendingLoad = null;
            Quit = false;
            ActiveHandle = 1;
            nextHandle = 2;
            ActiveName = "";
            Time.time = 0;
            SceneManager.ClearEvents();
            Input.Reset();
            PlayerPrefs.Reload();
        }
    }

    public static class Debug
    {
        internal static readonly List<string> Lines = new List<string>();
        private static void Write(string kind, object message)
        {
            string line = kind + (message == null ? "Null" : message.ToString());
            Lines.Add(line);
            if (!Application.Silent) Console.WriteLine(line);
        }
        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
    }

    public enum RuntimePlatform { WindowsEditor, OSXPlayer, WindowsPlayer, LinuxPlayer, IPhonePlayer, Android }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public static class Application
    {
        internal static bool Silent;
        public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.LinuxPlayer;
        public static NetworkReachability internetReachability { get; internal set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        internal static SystemLanguage? languageOverride;
        public static SystemLanguage systemLanguage
        {
            get
            {
                if (languageOverride.HasValue) return languageOverride.Value;
                string english = CultureInfo.CurrentUICulture.EnglishName.Split(' ')[0];
                return Enum.TryParse(english, out SystemLanguage lang) ? lang : SystemLanguage.English;
            }
        }
        public static string dataPath { get; internal set; } = Path.Combine(AppContext.BaseDirectory, "Assets");
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
                // Unlike Unity, where the path depends on the platform and the company and product
                // names, this comes from the GAME_SAVE_DIR environment variable when set, else a
                // fixed folder under local application data, and the getter creates it.
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "EscapeGame");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
        internal static readonly List<string> OpenedUrls = new List<string>();
        /// <summary>
        /// Nothing is opened, unlike Unity: the link is only recorded and logged.
        /// </summary>
        public static void OpenURL(string url)
        {
            OpenedUrls.Add(url);
            Debug.Log("OpenURL " + url);
        }
        public static void Quit()
        {
            // Unlike Unity, which closes the player, this only logs and sets Engine.Quit.
            Debug.Log("Application.Quit");
            Engine.Quit = true;
        }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;
        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        internal static void Reload() { values = null; }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
                    }
                return values;
            }
        }

        public static void Save()
        {
            File.WriteAllLines(FilePath, Values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value)));
        }

        /// <summary>
        /// The whole file is rewritten on every Set, DeleteKey and DeleteAll, unlike Unity, which
        /// writes preferences to disk only on Save or when the application quits.
        /// </summary>
        private static void Set(string key, string value) { Values[key] = value; Save(); }
        public static void SetInt(string key, int value) { Set(key, "i" + value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, "s" + value); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out var v) && v[0] == 'i' ? int.Parse(v.Substring(1), CultureInfo.InvariantCulture) : defaultValue;
        }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            return Values.TryGetValue(key, out var v) && v[0] == 's' ? v.Substring(1) : defaultValue;
        }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (Engine.Prefabs.TryGetValue(path, out var prefab))
            {
                if (systemTypeInstance.IsInstanceOfType(prefab)) return prefab;
                if (prefab is GameObject go && typeof(Component).IsAssignableFrom(systemTypeInstance)) return go.GetComponent(systemTypeInstance);
                return null;
            }
            if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
            string file = Path.Combine(Application.dataPath, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) : null;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }
        public static Vector3 acceleration { get; internal set; }
        public static Touch[] touches { get; internal set; } = new Touch[0];
        internal static bool buttonDown;
        /// <summary>
        /// Only button 0 can report a press, and only when the host sets buttonDown; any other
        /// button is always false here, unlike Unity.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && buttonDown; }
        internal static void EndFrame() { buttonDown = false; }
        internal static void Reset()
        {
            mousePosition = Vector3.zero;
            acceleration = Vector3.zero;
            touches = new Touch[0];
            buttonDown = false;
        }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1920;
        public static int height { get; internal set; } = 1080;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public float aspect { get { return (float)Screen.width / Screen.height; } }
        public Rect pixelRect { get { return new Rect(0, 0, Screen.width, Screen.height); } }

        public static Camera main
        {
            get
            {
                return Engine.LiveObjects().Where(g => g.activeInHierarchy && g.tag == "MainCamera")
                    .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }

        /// <summary>
        /// Treats the camera as orthographic and unrotated, unlike Unity, which also applies the
        /// camera's rotation and a perspective projection. For example, at the origin with size 5
        /// on a 1920 by 1080 screen, viewport (1, 1, 0) gives x = 0.5 * 2 * 5 * 1.778 = 8.89 and y
        /// = 5.
        /// </summary>
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + (v.x - 0.5f) * 2f * orthographicSize * aspect, p.y + (v.y - 0.5f) * 2f * orthographicSize, p.z + v.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            return ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z));
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 p = transform.position;
            return new Vector3(((w.x - p.x) / (2f * orthographicSize * aspect) + 0.5f) * Screen.width,
                ((w.y - p.y) / (2f * orthographicSize) + 0.5f) * Screen.height, w.z - p.z);
        }
    }

    public struct LayerMask
    {
        public int value { get; set; }
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        internal Vector2 Centre { get { return transform.TransformPoint(offset); } }
        internal abstract bool Contains(Vector2 point);
        /// <summary>Distance from the point to the collider's edge, 0 inside.</summary>
        internal abstract float Distance(Vector2 point);
        internal bool Overlaps(Collider2D other)
        {
            if (other is CircleCollider2D c) return Distance(c.Centre) <= c.WorldRadius;
            if (this is CircleCollider2D mine) return other.Distance(Centre) <= mine.WorldRadius;
            var box = (BoxCollider2D)other;
            // Two boxes overlap here only if a corner of one lies inside the other or the other's
            // centre lies in this one, so boxes crossing like a plus sign off-centre are missed,
            // unlike Unity's exact test.
            return box.Corners().Any(Contains) || ((BoxCollider2D)this).Corners().Any(other.Contains) || Contains(box.Centre);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        internal override bool Contains(Vector2 point) { return Distance(point) <= 0f; }
        internal override float Distance(Vector2 point)
        {
            Vector3 local = transform.InverseTransformPoint(point);
            float dx = Math.Max(0, Math.Abs(local.x - offset.x) - size.x / 2f) * Math.Abs(transform.lossyScale.x);
            float dy = Math.Max(0, Math.Abs(local.y - offset.y) - size.y / 2f) * Math.Abs(transform.lossyScale.y);
            return (float)Math.Sqrt(dx * dx + dy * dy);
        }
        internal IEnumerable<Vector2> Corners()
        {
            for (int i = 0; i < 4; i++)
                yield return (Vector2)transform.TransformPoint(new Vector3(offset.x + (i % 2 == 0 ? -1 : 1) * size.x / 2f, offset.y + (i < 2 ? -1 : 1) * size.y / 2f, 0));
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        internal float WorldRadius { get { return radius * Math.Max(Math.Abs(transform.lossyScale.x), Math.Abs(transform.lossyScale.y)); } }
        internal override bool Contains(Vector2 point) { return Distance(point) <= 0f; }
        internal override float Distance(Vector2 point) { return Math.Max(0f, Vector2.Distance(point, Centre) - WorldRadius); }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        private static IEnumerable<Collider2D> Colliders(int layerMask)
        {
            return Engine.ActiveColliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0)
                .OrderBy(c => c.transform.position.z).ToList();
        }

        private static RaycastHit2D Cast(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
        {
            var colliders = Colliders(layerMask);
            float length = direction == Vector2.zero ? 0f : Math.Min(distance, 1000f);
            Vector2 dir = direction == Vector2.zero ? Vector2.zero : direction.normalized;
            // The path is sampled every 0.01 units and capped at 1000, so a hit is found only to
            // within one step and nothing farther is hit, unlike Unity's exact cast; point is the
            // sample reached, not the contact on the collider's edge.
            for (float d = 0; d <= length; d += 0.01f)
            {
                Vector2 p = origin + dir * d;
                var hit = colliders.FirstOrDefault(c => c.Distance(p) <= radius);
                if (hit != null) return new RaycastHit2D { collider = hit, point = p };
            }
            return new RaycastHit2D();
        }

        /// <summary>
        /// With no mask every layer (-1) is tested, where Unity's default skips the Ignore Raycast
        /// layer.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return Cast(origin, 0f, direction, float.PositiveInfinity, -1); }
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) { return Cast(origin, 0f, direction, distance, -1); }
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) { return Cast(origin, 0f, direction, distance, layerMask); }
        public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction) { return Cast(origin, radius, direction, float.PositiveInfinity, -1); }
        public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance) { return Cast(origin, radius, direction, distance, -1); }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        private readonly int handle;
        internal Scene(int handle) { this.handle = handle; }
        public string name { get { return handle == Engine.ActiveHandle ? Engine.ActiveName : handle == Engine.DontDestroyHandle ? "DontDestroyOnLoad" : null; } }
        public GameObject[] GetRootGameObjects()
        {
            int h = handle;
            return Engine.LiveObjects().Where(g => g.transform.parent == null && g.sceneHandle == h).ToArray();
        }
        public void GetRootGameObjects(List<GameObject> rootGameObjects)
        {
            rootGameObjects.Clear();
            rootGameObjects.AddRange(GetRootGameObjects());
        }
        public static bool operator ==(Scene a, Scene b) { return a.handle == b.handle; }
        public static bool operator !=(Scene a, Scene b) { return a.handle != b.handle; }
        public override bool Equals(object other) { return other is Scene s && s.handle == handle; }
        public override int GetHashCode() { return handle; }
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded = delegate { };
        public static event Action<Scene> sceneUnloaded = delegate { };
        internal static void RaiseLoaded(Scene scene, LoadSceneMode mode) { sceneLoaded(scene, mode); }
        internal static void RaiseUnloaded(Scene scene) { sceneUnloaded(scene); }
        internal static void ClearEvents()
        {
            sceneLoaded = delegate { };
            sceneUnloaded = delegate { };
        }

        public static int sceneCountInBuildSettings { get { return Engine.BuildList.Count; } }
        public static Scene GetActiveScene() { return new Scene(Engine.ActiveHandle); }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            // The mode is ignored, so Additive also replaces the active scene as Single does,
            // unlike Unity.
            Engine.PendingLoad = new AsyncOperation { sceneName = sceneName, framesWaited = 1 };
        }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            // The mode is ignored here as well: the load always runs as Single.
            var op = new AsyncOperation { sceneName = sceneName };
            Engine.PendingLoad = op;
            return op;
        }
    }
}
