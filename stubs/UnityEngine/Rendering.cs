// Stand-in for Unity's rendering, layout and animation classes (materials, shaders, renderers,
// particle systems, canvases, RectTransform and its utility, animation curves, Texture2D, GUI,
// Animator): they keep the values set on them and draw nothing. RectTransform's anchors sit at the
// parent's centre, so anchoredPosition is the local position's x and y. A ParticleSystem plays for
// its duration as frames are stepped; a curve interpolates between its keys. The file ends with the
// empty types that make the namespaces of the game's usings exist.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        public Shader shader;
        public Material(Shader shader) { this.shader = shader; }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        /// <summary>
        /// Any name yields a shader, created and cached on first request, unlike Unity, which
        /// returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name)
        {
            Shader s;
            if (!shaders.TryGetValue(name, out s)) shaders[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        /// <summary>
        /// A plain shared field, so reading it gives the same Material each time, unlike Unity,
        /// where reading material from a renderer makes and assigns a copy of its shared material.
        /// </summary>
        public Material material = new Material(null);
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { }

    public class ParticleSystemRenderer : Renderer { }

    [RequireComponent(typeof(ParticleSystemRenderer))]
    public class ParticleSystem : Component
    {
        public float duration = 5f;
        public bool loop;
        public bool playOnAwake = true;
        float m_time;
        bool playing, stopped = true, wasActive;
        static readonly List<ParticleSystem> systems = new List<ParticleSystem>();

        static ParticleSystem() { Host.OnUpdate += Tick; }

        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }
            public float duration { get { return ps.duration; } set { ps.duration = value; } }
        }
        public MainModule main { get { return new MainModule(this); } }
        public float time { get { return m_time; } set { m_time = value; } }
        public bool isStopped { get { return stopped; } }
        public void Play(bool withChildren)
        {
            foreach (ParticleSystem p in withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this })
            {
                p.playing = true; p.stopped = false; p.m_time = 0f;
                if (!systems.Contains(p)) systems.Add(p);
            }
        }

        /// <summary>With playOnAwake, plays each time its object becomes active.</summary>
        internal void ActiveChanged()
        {
            bool active = gameObject.activeInHierarchy;
            if (active && !wasActive && playOnAwake) Play(false);
            wasActive = active;
        }

        static void Tick()
        {
            foreach (ParticleSystem p in systems.ToArray())
            {
                if (p.m_destroyed) { systems.Remove(p); continue; }
                if (!p.playing || !p.gameObject.activeInHierarchy) continue;
                p.m_time += Time.deltaTime;
                if (p.m_time >= p.duration)
                {
                    if (p.loop) p.m_time -= p.duration;
                    else { p.m_time = p.duration; p.playing = false; p.stopped = true; }
                }
            }
        }
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode = RenderMode.ScreenSpaceOverlay;
        public Camera worldCamera;
        public int sortingOrder;
        public bool overrideSorting;
        /// <summary>The camera that sees this canvas; null for an overlay canvas (screen points are world points).</summary>
        internal Camera eventCamera { get { return renderMode == RenderMode.ScreenSpaceOverlay ? null : worldCamera; } }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool blocksRaycasts = true;
    }

    public class RectTransform : Transform
    {
        Vector2 m_SizeDelta = new Vector2(100, 100);
        public Vector2 sizeDelta
        {
            get { return m_SizeDelta; }
            set { m_SizeDelta = value; foreach (UI.Graphic g in GetComponents<UI.Graphic>()) g.SetVerticesDirty(); }
        }
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        /// <summary>
        /// Neither anchor field is read by any layout here, so changing them moves nothing, unlike
        /// Unity, where the anchors decide how the rect follows its parent.
        /// </summary>
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
        public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }
        public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }
        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
            set { Vector2 max = offsetMax; sizeDelta = max - value; anchoredPosition = value + Vector2.Scale(sizeDelta, pivot); }
        }
        public Vector2 offsetMax
        {
            get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); }
            set { Vector2 min = offsetMin; sizeDelta = value - min; anchoredPosition = min + Vector2.Scale(sizeDelta, pivot); }
        }

        public enum Axis { Horizontal, Vertical }
        public enum Edge { Left, Right, Top, Bottom }

        /// <summary>Corners bottom-left, top-left, top-right, bottom-right.</summary>
        public void GetLocalCorners(Vector3[] corners)
        {
            Rect r = rect;
            corners[0] = new Vector3(r.xMin, r.yMin); corners[1] = new Vector3(r.xMin, r.yMax);
            corners[2] = new Vector3(r.xMax, r.yMax); corners[3] = new Vector3(r.xMax, r.yMin);
        }
        public void GetWorldCorners(Vector3[] corners)
        {
            GetLocalCorners(corners);
            for (int i = 0; i < 4; i++) corners[i] = TransformPoint(corners[i]);
        }
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            sizeDelta = axis == Axis.Horizontal ? new Vector2(size, sizeDelta.y) : new Vector2(sizeDelta.x, size);
        }
        /// <summary>Sizes the rect on the edge's axis and places it inset from that edge of the parent.</summary>
        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            Rect p = parent is RectTransform ? ((RectTransform)parent).rect : new Rect(0, 0, 0, 0);
            Vector2 pos = anchoredPosition;
            if (edge == Edge.Left || edge == Edge.Right)
            {
                SetSizeWithCurrentAnchors(Axis.Horizontal, size);
                pos.x = edge == Edge.Left ? p.xMin + inset + size * pivot.x : p.xMax - inset - size * (1 - pivot.x);
            }
            else
            {
                SetSizeWithCurrentAnchors(Axis.Vertical, size);
                pos.y = edge == Edge.Bottom ? p.yMin + inset + size * pivot.y : p.yMax - inset - size * (1 - pivot.y);
            }
            anchoredPosition = pos;
        }
        public void ForceUpdateRectTransforms() { }
    }

    public static class RectTransformUtility
    {
        /// <summary>Where the ray through the screen point (from the camera, or straight on with none) meets the rect's plane.</summary>
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            Vector3 origin = cam == null ? new Vector3(screenPoint.x, screenPoint.y, -1000f) : cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, 0));
            Vector3 dir = cam == null ? Vector3.forward : cam.transform.forward;
            Vector3 normal = rect.rotation * Vector3.back;
            float d = Vector3.Dot(dir, normal);
            worldPoint = Vector2.zero;
            if (Mathf.Abs(d) < 1e-6f) return false;
            worldPoint = origin + dir * (Vector3.Dot(rect.position - origin, normal) / d);
            return true;
        }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 world;
            localPoint = Vector2.zero;
            if (!ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out world)) return false;
            localPoint = rect.InverseTransformPoint(world);
            return true;
        }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            Vector2 local;
            return ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out local) && rect.rect.Contains(local);
        }
    }

    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
        }
    }

    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        /// <summary>Hermite interpolation between the keys around t, by their tangents; clamped outside them.</summary>
        public float Evaluate(float t)
        {
            if (keys == null || keys.Length == 0) return 0f;
            if (t <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
            {
                Keyframe a = keys[i - 1], b = keys[i];
                if (t > b.time) continue;
                float dt = b.time - a.time, s = (t - a.time) / dt, s2 = s * s, s3 = s2 * s;
                return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * dt * a.outTangent
                    + (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * dt * b.inTangent;
            }
            return keys[keys.Length - 1].value;
        }
    }
}

namespace UnityEngine
{
    public class Texture2D : Object
    {
        readonly Color[] pixels;
        public int width { get; private set; }
        public int height { get; private set; }
        public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
        public void SetPixel(int x, int y, Color c) { pixels[y * width + x] = c; }
        public void Apply() { }
    }

    public static class GUI
    {
        public static void DrawTexture(Rect position, Texture2D image) { }
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
    }
}

// The game's files name these namespaces in their usings; an empty type makes each exist.
namespace UnityEngine.Assertions
{
    public static class Assert { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}
