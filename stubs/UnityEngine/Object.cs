// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform,
// Behaviour and MonoBehaviour, with a real parent/child hierarchy, Instantiate and Destroy.
// The lifecycle and the frame loop are in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public Type m_Type0; public RequireComponent(Type t) { m_Type0 = t; } }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = true)]
    public class DisallowMultipleComponent : Attribute { }

    /// <summary>
    /// The constructor keeps neither bound, unlike Unity, whose attribute stores them in its min
    /// and max fields.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Property)]
    public class HideInInspector : Attribute { }

    public enum Space { World, Self }

    public class Object
    {
        string m_name = "";
        internal bool m_destroyed;

        public virtual string name { get { return m_name; } set { m_name = value; } }

        /// <summary>
        /// Returns the runtime identity hash of the object, which two live objects can share,
        /// unlike Unity's instance IDs, which are unique among loaded objects.
        /// </summary>
        public int GetInstanceID() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && m_destroyed); }
        public override int GetHashCode() { return GetInstanceID(); }
        public override string ToString() { return this is Component && ((Component)this).m_go == null ? "null" : name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (obj) Host.QueueDestroy(obj, t); }
        public static void DestroyImmediate(Object obj) { if (obj) Host.DestroyNow(obj); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Host.Clone(original, null, false); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Host.Clone(original, parent, false); }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform m_transform;
        internal bool isAsset = Host.assetMode;
        bool m_activeSelf = true;
        /// <summary>
        /// Any string is accepted here, unlike Unity, whose tag setter throws for a tag that is not
        /// defined in the tag manager.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            m_transform = new Transform();
            m_transform.m_go = this;
            components.Add(m_transform);
            Host.Register(this);
        }
        public GameObject(string name, params Type[] types) : this(name)
        {
            foreach (Type t in types) AddComponent(t);
        }

        public Transform transform { get { return m_transform; } }
        public bool activeSelf { get { return m_activeSelf; } }
        public bool activeInHierarchy
        {
            get { return m_activeSelf && !m_destroyed && (m_transform.m_parent == null || m_transform.m_parent.gameObject.activeInHierarchy); }
        }
        public void SetActive(bool value)
        {
            if (value == m_activeSelf) return;
            m_activeSelf = value;
            Host.RefreshTree(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type) { return Host.AddComponent(this, type, true); }

        public T GetComponent<T>() { foreach (Component c in components) if (c is T && !c.m_destroyed) return (T)(object)c; return default(T); }
        public Component GetComponent(Type type) { foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.m_destroyed) return c; return null; }
        public T[] GetComponents<T>() { List<T> l = new List<T>(); foreach (Component c in components) if (c is T && !c.m_destroyed) l.Add((T)(object)c); return l.ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> l = new List<T>();
            Collect(this, includeInactive, l);
            return l.ToArray();
        }
        static void Collect<T>(GameObject g, bool includeInactive, List<T> l)
        {
            if (!includeInactive && !g.activeInHierarchy) return;
            foreach (Component c in g.components) if (c is T && !c.m_destroyed) l.Add((T)(object)c);
            foreach (Transform t in g.m_transform.children.ToArray()) Collect(t.gameObject, includeInactive, l);
        }
        /// <summary>
        /// Climbs from this object through each parent whether or not it is active, unlike Unity,
        /// which by default returns only components on active objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = m_transform; t != null; t = t.m_parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }
        /// <summary>
        /// A name that no MonoBehaviour here has a method for does nothing in this stub, unlike
        /// Unity, which by default logs an error that the message has no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour)) continue;
                MethodInfo m = Host.FindMethod(c.GetType(), methodName);
                if (m == null) continue;
                Host.Call(c, m, m.GetParameters().Length == 0 ? null : new object[] { value });
            }
        }

        /// <summary>Finds an active object by name, or by a path of names ("a/b").</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split('/');
            foreach (GameObject g in Host.AllObjects())
            {
                if (g.name != parts[0] || !g.activeInHierarchy) continue;
                if (name.StartsWith("/") && g.transform.parent != null) continue;
                Transform t = parts.Length == 1 ? g.transform : g.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject m_go;
        public GameObject gameObject { get { return m_go; } }
        public Transform transform { get { return m_go.transform; } }
        public override string name { get { return m_go.name; } set { m_go.name = value; } }
        public T GetComponent<T>() { return m_go.GetComponent<T>(); }
        public T[] GetComponents<T>() { return m_go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return m_go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return m_go.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_go.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return m_go.GetComponentInParent<T>(); }
    }

    public class Transform : Component
    {
        internal Transform m_parent;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 m_localPosition = Vector3.zero;
        Quaternion m_localRotation = Quaternion.identity;
        Vector3 m_localScale = Vector3.one;

        public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
        public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }
        public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }
        public Vector3 localEulerAngles { get { return m_localRotation.eulerAngles; } set { m_localRotation = Quaternion.Euler(value); } }

        public Vector3 position
        {
            get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
            set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
            set { m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale { get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); } }
        public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 q = m_localPosition + m_localRotation * Vector3.Scale(m_localScale, p);
            return m_parent == null ? q : m_parent.TransformPoint(q);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 q = m_parent == null ? p : m_parent.InverseTransformPoint(p);
            q = Quaternion.Inverse(m_localRotation) * (q - m_localPosition);
            return new Vector3(Div(q.x, m_localScale.x), Div(q.y, m_localScale.y), Div(q.z, m_localScale.z));
        }
        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

        public void Translate(Vector3 t) { Translate(t, Space.Self); }
        public void Translate(Vector3 t, Space relativeTo) { position += relativeTo == Space.Self ? TransformDirection(t) : t; }
        public void Rotate(Vector3 axis, float angle) { m_localRotation = m_localRotation * Quaternion.AngleAxis(angle, axis); }
        public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
        public void LookAt(Vector3 worldPosition, Vector3 worldUp) { rotation = Quaternion.LookRotation(worldPosition - position, worldUp); }

        public Transform parent { get { return m_parent; } set { SetParent(value, true); } }
        public int childCount { get { return children.Count; } }
        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException here, where Unity
        /// throws its own exception for a child out of bounds.
        /// </summary>
        public Transform GetChild(int i) { return children[i]; }

        public void SetParent(Transform p) { SetParent(p, true); }
        /// <summary>
        /// A parent that is this transform or one of its descendants is not refused here, unlike
        /// Unity, which logs an error and keeps the old parent.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, m_parent)) return;
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
            if (m_parent != null) m_parent.children.Remove(this);
            m_parent = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                m_localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            if (wasActive != gameObject.activeInHierarchy) Host.RefreshTree(gameObject);
        }

        /// <summary>Finds a child (active or not) by name or by a path "a/b/c".</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (Transform c in t.children) if (c.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        internal void CopyFrom(Transform o)
        {
            m_localPosition = o.m_localPosition; m_localRotation = o.m_localRotation; m_localScale = o.m_localScale;
        }
        internal void TakePlaceOf(Transform o)
        {
            CopyFrom(o);
            m_parent = o.m_parent;
            if (m_parent != null) m_parent.children[m_parent.children.IndexOf(o)] = this;
            foreach (Transform c in o.children) { c.m_parent = this; children.Add(c); }
            o.children.Clear();
            o.m_parent = null;
        }
    }

    public class Behaviour : Component
    {
        bool m_enabled = true;
        internal bool awoken, started, onEnabled;
        public bool enabled
        {
            get { return m_enabled; }
            set { if (m_enabled == value) return; m_enabled = value; Host.Refresh(this); }
        }
        public bool isActiveAndEnabled { get { return m_enabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
        public void StopCoroutine(Coroutine routine) { Host.StopCoroutine(routine); }

        public void Invoke(string methodName, float time) { Host.AddInvoke(this, methodName, time); }
    }
}
