// Stand-in for the Unity engine's player loop: the lifecycle messages (found by reflection, private
// ones too), coroutines, Invoke, deferred Destroy and Instantiate; and what the player gives the
// game: Time, Debug's log, Screen, Input (the mouse and its movement, keys, axes, acceleration), an
// orthographic Camera and Application. Host is the stand-in's own entry (no Unity counterpart): the
// example and the tests step frames through it and set the screen, the input, the network and the
// asset folder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float resumeAt;
        internal bool done;
        internal int frame;
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void LogException(Exception e) { Console.Error.WriteLine(e); }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 640;
        public static int height { get; internal set; } = 1136;
    }

    /// <summary>
    /// Only four letter keys exist here, while Unity's KeyCode lists every key; these four have the
    /// same values as in Unity.
    /// </summary>
    public enum KeyCode { None = 0, A = 97, D = 100, S = 115, W = 119 }

    public static class Input
    {
        internal static bool[] buttons = new bool[3], down = new bool[3], up = new bool[3];
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static Vector3 mouseDelta;
        public static Vector3 mousePosition { get; internal set; }
        public static Vector3 acceleration { get; internal set; }

        /// <summary>"Mouse X" and "Mouse Y" are the pixels the mouse moved since the last frame times 0.1 (Unity's default sensitivity).</summary>
        public static float GetAxis(string name)
        {
            if (name == "Mouse X") return mouseDelta.x * 0.1f;
            if (name == "Mouse Y") return mouseDelta.y * 0.1f;
            // Any other axis gives what Host.SetAxis stored, or 0 for a name never set. Unity
            // throws an ArgumentException for an axis not set up in its Input Manager, and it
            // drives axes such as Horizontal from held keys, which SetKey does not do here.
            float v; return axes.TryGetValue(name, out v) ? v : 0f;
        }
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
        public static bool GetMouseButton(int b) { return buttons[b]; }
        public static bool GetMouseButtonDown(int b) { return down[b]; }
        public static bool GetMouseButtonUp(int b) { return up[b]; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
        public float aspect { get { return (float)Screen.width / Screen.height; } }
        public static Camera main
        {
            get
            {
                foreach (GameObject g in Host.AllObjects())
                    if (g.tag == "MainCamera" && g.activeInHierarchy) { Camera c = g.GetComponent<Camera>(); if (c != null && c.enabled) return c; }
                return null;
            }
        }

        /// <summary>Orthographic: the screen's centre is the camera's position, the half height is orthographicSize.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            // The camera is always treated as orthographic and fieldOfView is never read, whereas
            // Unity projects through the perspective view unless the camera is set orthographic.
            // For example, on the default 640x1136 screen with orthographicSize 5, pixel (640,
            // 568) maps to local (about 2.82, 0).
            float h = orthographicSize, w = h * aspect;
            Vector3 local = new Vector3((p.x / Screen.width * 2f - 1f) * w, (p.y / Screen.height * 2f - 1f) * h, p.z);
            return transform.position + transform.rotation * local;
        }
    }

    /// <summary>The stand-in's host entry: steps frames and feeds what Unity's player would.</summary>
    public static class Host
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Behaviour> behaviours = new List<Behaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
        class InvokeEntry { public MonoBehaviour owner; public string method; public float at; }
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static bool[] mouseHeld = new bool[3];
        static Vector3 lastMouse;
        static float fixedTime;
        internal static bool assetMode;

        /// <summary>Per-frame work of other stand-in parts (event system, tweens), run after Update.</summary>
        internal static event Action OnUpdate;
        /// <summary>Runs before the behaviours' Update (input handling of the event system).</summary>
        internal static event Action OnEarlyUpdate;
        /// <summary>Drops what other stand-in parts hold for the objects of the run being reset (tweens, ad requests).</summary>
        internal static event Action OnReset;

        /// <summary>The folder that Resources loads from (src/Resources, copied beside the program).</summary>
        public static string AssetFolder = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>The folder behind Application.persistentDataPath.</summary>
        public static string DataFolder = Path.Combine(Path.GetTempPath(), "virus-shooter-data");

        public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }

        /// <summary>Holds or releases a key, sets an input axis that the mouse's movement does not give ("Mouse ScrollWheel"), the device's acceleration or its network.</summary>
        public static void SetKey(KeyCode key, bool held) { if (held) Input.keys.Add(key); else Input.keys.Remove(key); }
        public static void SetAxis(string name, float value) { Input.axes[name] = value; }
        public static void SetAcceleration(Vector3 value) { Input.acceleration = value; }
        public static void SetNetwork(NetworkReachability value) { Application.internetReachability = value; }

        /// <summary>Moves the mouse to a screen point and holds or releases a button (0 left, 1 right, 2 middle).</summary>
        public static void SetMouse(Vector2 position, bool held, int button = 0)
        {
            Input.mousePosition = new Vector3(position.x, position.y, 0);
            mouseHeld[button] = held;
        }

        /// <summary>Steps one frame of deltaTime seconds.</summary>
        public static void Step(float deltaTime)
        {
            Time.unscaledDeltaTime = deltaTime;
            // deltaTime has no cap, so a 1-second step runs 50 FixedUpdates at the default 0.02;
            // Unity limits deltaTime to Time.maximumDeltaTime, a third of a second by default.
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += deltaTime;
            // This advances by the stepped time and does not read the wall clock as Unity does, so
            // it never counts how long a step really took.
            Time.realtimeSinceStartup += deltaTime;
            Time.frameCount++;
            Input.mouseDelta = Input.mousePosition - lastMouse;
            lastMouse = Input.mousePosition;
            for (int b = 0; b < 3; b++)
            {
                Input.down[b] = mouseHeld[b] && !Input.buttons[b];
                Input.up[b] = !mouseHeld[b] && Input.buttons[b];
                Input.buttons[b] = mouseHeld[b];
            }

            foreach (Behaviour b in behaviours.ToArray())
                if (b.onEnabled && !b.started && !b.m_destroyed) { b.started = true; Send(b, "Start"); }
            // FixedUpdate runs while Time.time and Time.deltaTime still hold the frame's values.
            // In Unity, inside FixedUpdate, Time.time gives the fixed-step time and deltaTime
            // gives fixedDeltaTime.
            for (; fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f; fixedTime += Time.fixedDeltaTime) Broadcast("FixedUpdate");
            Raise(OnEarlyUpdate);
            Broadcast("Update");
            RunCoroutines(false);
            RunInvokes();
            Raise(OnUpdate);
            Broadcast("LateUpdate");
            Broadcast("OnGUI");
            RunCoroutines(true);
            foreach (KeyValuePair<Object, float> d in toDestroy.ToArray())
                if (d.Value <= Time.time) { toDestroy.Remove(d); DestroyNow(d.Key); }
        }

        /// <summary>Steps frames of deltaTime until seconds have passed.</summary>
        public static void Run(float seconds, float deltaTime = 1f / 30f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += deltaTime) Step(deltaTime);
        }

        /// <summary>Destroys every object and sets the clock back to 0 (a fresh start for each test).</summary>
        public static void Reset()
        {
            // Destroying may make objects (a singleton asked for in OnDestroy); they go in the next pass.
            for (int pass = 0; pass < 5 && objects.Count > 0; pass++)
                foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null) DestroyNow(g);
            if (OnReset != null) OnReset();
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); toDestroy.Clear(); invokes.Clear();
            Time.time = Time.unscaledTime = Time.realtimeSinceStartup = Time.deltaTime = fixedTime = 0f;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            mouseHeld = new bool[3];
            lastMouse = Input.mousePosition; Input.mouseDelta = Vector3.zero;
            Input.buttons = new bool[3]; Input.down = new bool[3]; Input.up = new bool[3];
            Input.axes.Clear(); Input.keys.Clear(); Input.acceleration = Vector3.zero;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }

        /// <summary>Runs game code as Unity's player does: an exception is logged and the frame goes on.</summary>
        internal static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        static void Raise(Action ev)
        {
            if (ev != null) foreach (Action a in ev.GetInvocationList()) Guard(a);
        }

        /// <summary>What a UI graphic draws: its triangles' corners, three a triangle, after its mesh modifiers.</summary>
        public static UI.UIVertex[] Mesh(UI.Graphic g) { return g.mesh.ToArray(); }

        internal static IEnumerable<GameObject> AllObjects() { return objects.ToArray(); }
        internal static void Register(GameObject g) { if (!g.isAsset) objects.Add(g); }

        static void Broadcast(string message)
        {
            foreach (Behaviour b in behaviours.ToArray())
                if (b.onEnabled && b.started && !b.m_destroyed && b is MonoBehaviour) Send(b, message);
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name);
            methods[key] = m;
            return m;
        }

        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        static void Send(Behaviour b, string message)
        {
            if (!(b is MonoBehaviour)) return;
            MethodInfo m = FindMethod(b.GetType(), message);
            if (m != null && m.GetParameters().Length == 0) Call(b, m, null);
        }

        internal static Component AddComponent(GameObject g, Type type, bool lifecycle)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (g.GetComponent(r.m_Type0) == null) AddComponent(g, r.m_Type0, lifecycle);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_go = g;
            if (c is Transform)
            {
                Transform old = g.m_transform;
                ((Transform)c).TakePlaceOf(old);
                g.components[g.components.IndexOf(old)] = c;
                g.m_transform = (Transform)c;
                old.m_destroyed = true;
                return c;
            }
            g.components.Add(c);
            if (c is Behaviour && !g.isAsset)
            {
                behaviours.Add((Behaviour)c);
                if (lifecycle) Refresh((Behaviour)c);
            }
            else if (c is ParticleSystem && lifecycle && !g.isAsset) ((ParticleSystem)c).ActiveChanged();
            return c;
        }

        /// <summary>Sends Awake, OnEnable and OnDisable as the behaviour's state calls for.</summary>
        internal static void Refresh(Behaviour b)
        {
            if (b.m_destroyed || b.gameObject.isAsset) return;
            bool active = b.gameObject.activeInHierarchy;
            if (active && !b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (b.m_destroyed) return;
            bool on = active && b.enabled && b.awoken;
            if (on && !b.onEnabled) { b.onEnabled = true; Send(b, "OnEnable"); }
            else if (!on && b.onEnabled) { b.onEnabled = false; Send(b, "OnDisable"); }
            if (!active && b is MonoBehaviour) StopCoroutines((MonoBehaviour)b);
        }

        internal static void RefreshTree(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
                if (c is Behaviour) Refresh((Behaviour)c);
                else if (c is ParticleSystem && !g.isAsset) ((ParticleSystem)c).ActiveChanged();
            foreach (Transform t in g.transform.children.ToArray()) RefreshTree(t.gameObject);
        }

        internal static void QueueDestroy(Object o, float t) { toDestroy.Add(new KeyValuePair<Object, float>(o, Time.time + t)); }

        internal static void DestroyNow(Object o)
        {
            if (ReferenceEquals(o, null) || o.m_destroyed) return;
            GameObject g = o as GameObject;
            if (g == null)
            {
                Component c = (Component)o;
                // Destroying a Transform is ignored with no message here; Unity also keeps the
                // Transform but logs an error.
                if (c is Transform) return;
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
                return;
            }
            foreach (Transform t in g.transform.children.ToArray()) DestroyNow(t.gameObject);
            foreach (Component c in g.components.ToArray()) DestroyComponent(c);
            g.m_destroyed = true;
            g.transform.m_destroyed = true;
            if (g.transform.m_parent != null) g.transform.m_parent.children.Remove(g.transform);
            objects.Remove(g);
        }

        static void DestroyComponent(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b != null)
            {
                if (b.onEnabled) { b.onEnabled = false; Send(b, "OnDisable"); }
                if (b.awoken) Send(b, "OnDestroy");
                behaviours.Remove(b);
                if (b is MonoBehaviour) { StopCoroutines((MonoBehaviour)b); CancelInvoke((MonoBehaviour)b); }
            }
            c.m_destroyed = true;
        }

        // ---- coroutines and Invoke ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutine(Coroutine co) { co.done = true; coroutines.Remove(co); }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (c.owner == (object)owner) StopCoroutine(c);
        }

        static void Advance(Coroutine co)
        {
            co.wait = null;
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); more = false; co.stack.Clear(); }
                if (!more)
                {
                    if (co.stack.Count > 0) co.stack.Pop();
                    if (co.stack.Count == 0) { co.done = true; coroutines.Remove(co); }
                    continue;
                }
                object cur = top.Current;
                if (cur is IEnumerator) { co.stack.Push((IEnumerator)cur); continue; }
                co.wait = cur;
                co.frame = Time.frameCount;
                if (cur is WaitForSeconds) co.resumeAt = Time.time + ((WaitForSeconds)cur).seconds;
                return;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || co.owner.m_destroyed || (!endOfFrame && co.frame == Time.frameCount)) continue;
                object w = co.wait;
                bool ready = endOfFrame ? w is WaitForEndOfFrame
                    : w is WaitForSeconds ? Time.time >= co.resumeAt - 1e-5f
                    : w is Coroutine ? ((Coroutine)w).done
                    : !(w is WaitForEndOfFrame);
                if (ready) Advance(co);
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time)
        {
            invokes.Add(new InvokeEntry { owner = owner, method = method, at = Time.time + time });
        }
        internal static void CancelInvoke(MonoBehaviour owner)
        {
            invokes.RemoveAll(e => e.owner == (object)owner);
        }
        static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (e.at > Time.time + 1e-5f || !invokes.Contains(e)) continue;
                invokes.Remove(e);
                if (e.owner.m_destroyed) continue;
                MethodInfo m = FindMethod(e.owner.GetType(), e.method);
                // A method name that is not found is skipped silently here, while Unity logs that
                // the Invoke couldn't be called.
                if (m != null) Call(e.owner, m, null);
            }
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Transform parent, bool worldPositionStays)
        {
            GameObject src = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject copy = CloneTree(src, map);
            copy.name = src.name + "(Clone)";
            foreach (KeyValuePair<object, object> p in map.ToArray())
                if (p.Key is Component && !(p.Key is Transform)) CopyFields(p.Key, p.Value, map);
            if (parent != null) copy.transform.SetParent(parent, worldPositionStays);
            RefreshTree(copy);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            GameObject g = new GameObject(src.name);
            map[src] = g;
            g.tag = src.tag;
            g.layer = src.layer;
            if (!src.activeSelf) g.SetActive(false);
            foreach (Component c in src.components)
            {
                if (c.m_destroyed) continue;
                Component n = c is Transform && c.GetType() == typeof(Transform) ? g.transform : AddComponent(g, c.GetType(), false);
                map[c] = n;
                if (c is Transform)
                {
                    if (c.GetType() != typeof(Transform)) CopyFields(c, n, map);
                    ((Transform)n).CopyFrom((Transform)c);
                }
                if (c is Behaviour) ((Behaviour)n).enabled = ((Behaviour)c).enabled;
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject cg = CloneTree(child.gameObject, map);
                cg.transform.m_parent = g.transform;
                g.transform.children.Add(cg.transform);
            }
            return g;
        }

        static readonly Type[] engineBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };

        /// <summary>Copies what Unity serializes: public and [SerializeField] fields of the game's types,
        /// every field of the stand-in's own components; references into the copied tree point into the copy.</summary>
        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != null && Array.IndexOf(engineBases, t) < 0; t = t.BaseType)
            {
                bool stand = t.Assembly == typeof(Host).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType) || f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly) continue;
                    if (!stand && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object v, Dictionary<object, object> map)
        {
            object m;
            if (v == null) return null;
            if (v is Object) return map.TryGetValue(v, out m) ? m : v;
            if (v is Array)
            {
                Array a = (Array)((Array)v).Clone();
                for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
                return a;
            }
            if (v is IList && v.GetType().IsGenericType)
            {
                IList l = (IList)Activator.CreateInstance(v.GetType());
                foreach (object o in (IList)v) l.Add(Remap(o, map));
                return l;
            }
            // Any other reference, such as an instance of a plain class or a Dictionary, is shared
            // between the original and the copy. Unity copies [Serializable] class instances by
            // value and leaves unserialized fields at their initial values in the clone.
            return v;
        }
    }
}

namespace UnityEngine
{
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>The device's network (Host.SetNetwork); a local area network unless the host says otherwise.</summary>
        public static NetworkReachability internetReachability { get; internal set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>The program's own data folder (Host.DataFolder).</summary>
        public static string persistentDataPath { get { System.IO.Directory.CreateDirectory(Host.DataFolder); return Host.DataFolder; } }
        /// <summary>There is no browser here: the address is logged.</summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
        /// <summary>The host decides when the program ends: a request to quit is logged.</summary>
        public static void Quit() { Debug.Log("Application.Quit"); }
    }
}
