// Stand-in for UnityEngine.UI: graphics keep the values set on them and build their mesh (their
// rect's quad through the mesh modifiers on their object) but draw nothing; Button and Slider keep
// their values; Shadow and VertexHelper work on real vertex lists.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color32(Color c)
        {
            return new Color32(To(c.r), To(c.g), To(c.b), To(c.a));
        }
        static byte To(float v) { return (byte)Mathf.RoundToInt(Mathf.Clamp01(v) * 255f); }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        /// <summary>
        /// Nothing can be added to the listener list in this stub, so Invoke calls nothing here and
        /// in UnityEvent&lt;T0&gt; below. Unity's UnityEvent calls the listeners added with
        /// AddListener and those set in the Inspector.
        /// </summary>
        public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void Invoke(T0 arg) { foreach (UnityAction<T0> a in listeners.ToArray()) a(arg); }
    }
}

namespace UnityEngine.UI
{
    /// <summary>A graphic's mesh is its rect's quad, passed through the mesh modifiers on its object
    /// when it is enabled and when its vertices are made dirty; the result is kept (Host.Mesh reads it).</summary>
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : UIBehaviour
    {
        Color m_Color = Color.white;
        public Color color { get { return m_Color; } set { m_Color = value; SetVerticesDirty(); } }
        public bool raycastTarget = true;
        internal readonly List<UIVertex> mesh = new List<UIVertex>();
        public RectTransform rectTransform { get { return transform as RectTransform; } }

        void OnEnable() { SetVerticesDirty(); }

        /// <summary>
        /// Unity only flags the graphic here and rebuilds its mesh in the next canvas update. This
        /// stub rebuilds the mesh at once, so a new color or text is in mesh as soon as it is set.
        /// </summary>
        public void SetVerticesDirty()
        {
            if (!isActiveAndEnabled) return;
            Rect r = rectTransform.rect;
            List<UIVertex> quad = new List<UIVertex>();
            Vector2 a = new Vector2(r.xMin, r.yMin), b = new Vector2(r.xMin, r.yMax), c = new Vector2(r.xMax, r.yMax), d = new Vector2(r.xMax, r.yMin);
            foreach (Vector2 p in new[] { a, b, c, c, d, a })
                quad.Add(new UIVertex { position = p, normal = Vector3.back, color = color });
            VertexHelper vh = new VertexHelper();
            vh.AddUIVertexTriangleStream(quad);
            foreach (IMeshModifier m in GetComponents<IMeshModifier>()) m.ModifyMesh(vh);
            vh.GetUIVertexStream(mesh);
        }
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
    }

    public class Text : MaskableGraphic
    {
        string m_Text = "";
        public string text { get { return m_Text; } set { m_Text = value; SetVerticesDirty(); } }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public void OnPointerClick(PointerEventData eventData)
        {
            // Unity also ignores the click while the button is inactive or a parent CanvasGroup
            // blocks interaction. This stub checks only the left button and the interactable
            // field.
            if (interactable && eventData.button == PointerEventData.InputButton.Left) onClick.Invoke();
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue = 0f;
        public float maxValue = 1f;
        float m_Value;
        public float value
        {
            get { return m_Value; }
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (v == m_Value) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Vector3 normal;
        public Color32 color;

    }

    /// <summary>A mesh under construction: vertices and triangle indices.</summary>
    public class VertexHelper
    {
        readonly List<UIVertex> verts = new List<UIVertex>();
        readonly List<int> indices = new List<int>();
        public void Clear() { verts.Clear(); indices.Clear(); }
        /// <summary>One vertex per triangle corner, three a triangle.</summary>
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            foreach (int i in indices) stream.Add(verts[i]);
        }
        public void AddUIVertexTriangleStream(List<UIVertex> stream)
        {
            int start = verts.Count;
            verts.AddRange(stream);
            for (int i = 0; i < stream.Count; i++) indices.Add(start + i);
        }
    }

    public interface IMeshModifier { void ModifyMesh(VertexHelper vh); }

    public abstract class BaseMeshEffect : UIBehaviour, IMeshModifier
    {
        protected Graphic graphic { get { return GetComponent<Graphic>(); } }
        void OnEnable() { if (graphic != null) graphic.SetVerticesDirty(); }
        void OnDisable() { if (graphic != null) graphic.SetVerticesDirty(); }
        public abstract void ModifyMesh(VertexHelper vh);
    }

    public class Shadow : BaseMeshEffect
    {
        public Color effectColor = new Color(0f, 0f, 0f, 0.5f);
        public Vector2 effectDistance = new Vector2(1f, -1f);
        public bool useGraphicAlpha = true;

        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive()) return;
            List<UIVertex> verts = new List<UIVertex>();
            vh.GetUIVertexStream(verts);
            ApplyShadowZeroAlloc(verts, effectColor, 0, verts.Count, effectDistance.x, effectDistance.y);
            vh.Clear();
            vh.AddUIVertexTriangleStream(verts);
        }

        /// <summary>For each vertex in [start, end), appends a copy of it, then moves the vertex itself
        /// by (x, y) and gives it the colour (its alpha scaled by the vertex's own with useGraphicAlpha).</summary>
        protected void ApplyShadowZeroAlloc(List<UIVertex> verts, Color32 color, int start, int end, float x, float y)
        {
            for (int i = start; i < end; i++)
            {
                UIVertex v = verts[i];
                verts.Add(v);
                Color32 c = color;
                if (useGraphicAlpha) c.a = (byte)(c.a * v.color.a / 255);
                v.position = new Vector3(v.position.x + x, v.position.y + y, v.position.z);
                v.color = c;
                verts[i] = v;
            }
        }
    }
}
