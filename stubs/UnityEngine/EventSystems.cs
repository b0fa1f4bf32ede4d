// Stand-in for UnityEngine.EventSystems: an EventSystem that raycasts the UI graphics under the
// pointer (by their rects, the topmost first) and turns the host's mouse into pointer events on
// the handler interfaces: enter/exit, down, up, click, begin-drag, drag, end-drag, in Unity's
// order (up before click in the same frame).
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    /// <summary>
    /// Nothing sends submit events in this stub; Unity's input module sends them for the Submit
    /// button.
    /// </summary>
    public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }

    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    public class BaseEventData
    {
        protected readonly EventSystem m_EventSystem;
        public BaseEventData(EventSystem eventSystem) { m_EventSystem = eventSystem; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
        public int sortingOrder;
        public Vector3 worldPosition;
        public Vector2 screenPosition;
        internal Camera eventCamera;
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0, Right = 1, Middle = 2 }
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position { get; set; }
        public Vector2 pressPosition { get; set; }
        public Vector2 delta { get; set; }
        public InputButton button { get; set; }
        public GameObject pointerEnter { get; set; }
        public GameObject pointerPress { get; set; }
        public GameObject rawPointerPress { get; set; }
        public GameObject pointerDrag { get; set; }
        public RaycastResult pointerCurrentRaycast { get; set; }
        public RaycastResult pointerPressRaycast { get; set; }
        public Camera enterEventCamera { get { return pointerCurrentRaycast.eventCamera; } }
        public Camera pressEventCamera { get { return pointerPressRaycast.eventCamera; } }
        public bool eligibleForClick { get; set; }
        public bool dragging { get; set; }
        public int clickCount { get; set; }
        public float clickTime { get; set; }
    }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }
        public int pixelDragThreshold = 10;
        PointerEventData pointer;

        static EventSystem() { Host.OnEarlyUpdate += () => { if (current != null && current.isActiveAndEnabled) current.Process(); }; }

        void OnEnable() { current = this; }
        void OnDisable() { if (current == this) current = null; }

        /// <summary>Every active raycast-target graphic whose rect holds the pointer, the topmost first
        /// (higher canvas sorting order, then later in the hierarchy).</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            List<KeyValuePair<int, RaycastResult>> hits = new List<KeyValuePair<int, RaycastResult>>();
            int order = 0;
            foreach (GameObject g in Host.AllObjects())
            {
                if (g.transform.parent != null) continue;
                foreach (Graphic gr in g.GetComponentsInChildren<Graphic>())
                {
                    order++;
                    if (!gr.raycastTarget || !gr.isActiveAndEnabled || !(gr.transform is RectTransform)) continue;
                    // A graphic is hit here even without a Canvas or GraphicRaycaster; in Unity
                    // only a canvas's GraphicRaycaster finds graphics.
                    Canvas canvas = gr.GetComponentInParent<Canvas>();
                    // Only the nearest CanvasGroup is checked here; Unity also heeds groups
                    // further up unless one sets ignoreParentGroups.
                    CanvasGroup group = gr.GetComponentInParent<CanvasGroup>();
                    if (group != null && !group.blocksRaycasts) continue;
                    Camera cam = canvas != null ? canvas.eventCamera : null;
                    RectTransform rt = (RectTransform)gr.transform;
                    if (!RectTransformUtility.RectangleContainsScreenPoint(rt, eventData.position, cam)) continue;
                    Vector3 world;
                    RectTransformUtility.ScreenPointToWorldPointInRectangle(rt, eventData.position, cam, out world);
                    hits.Add(new KeyValuePair<int, RaycastResult>(order, new RaycastResult
                    {
                        gameObject = gr.gameObject, sortingOrder = canvas != null ? canvas.sortingOrder : 0,
                        worldPosition = world, screenPosition = eventData.position, eventCamera = cam
                    }));
                }
            }
            hits.Sort((a, b) => a.Value.sortingOrder != b.Value.sortingOrder ? b.Value.sortingOrder.CompareTo(a.Value.sortingOrder) : b.Key.CompareTo(a.Key));
            foreach (KeyValuePair<int, RaycastResult> h in hits) raycastResults.Add(h.Value);
        }

        /// <summary>The object on go's parent chain (go first) with an enabled handler of type T.</summary>
        static GameObject HandlerOf<T>(GameObject go)
        {
            for (Transform t = go == null ? null : go.transform; t != null; t = t.parent)
                foreach (Component c in t.gameObject.GetComponents<Component>())
                    if (c is T && (!(c is Behaviour) || ((Behaviour)c).isActiveAndEnabled)) return t.gameObject;
            return null;
        }

        static GameObject Execute<T>(GameObject go, Action<T> call)
        {
            if (go == null) return null;
            bool any = false;
            foreach (Component c in go.GetComponents<Component>())
                if (c is T && (!(c is Behaviour) || ((Behaviour)c).isActiveAndEnabled)) { any = true; T h = (T)(object)c; Host.Guard(() => call(h)); }
            return any ? go : null;
        }

        void Process()
        {
            if (pointer == null) pointer = new PointerEventData(this);
            PointerEventData e = pointer;
            Vector2 pos = Input.mousePosition;
            e.delta = pos - e.position;
            e.position = pos;
            List<RaycastResult> hits = new List<RaycastResult>();
            RaycastAll(e, hits);
            e.pointerCurrentRaycast = hits.Count > 0 ? hits[0] : new RaycastResult();
            GameObject over = e.pointerCurrentRaycast.gameObject;

            // Only the left button makes pointer events here; Unity's standalone input module also
            // handles the right and middle buttons.
            if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonUp(0)) e.button = PointerEventData.InputButton.Left;
            EnterExit(e, over);

            if (Input.GetMouseButtonDown(0))
            {
                e.eligibleForClick = true;
                e.delta = Vector2.zero;
                e.dragging = false;
                e.pressPosition = pos;
                e.pointerPressRaycast = e.pointerCurrentRaycast;
                GameObject pressed = Execute<IPointerDownHandler>(HandlerOf<IPointerDownHandler>(over), h => h.OnPointerDown(e));
                if (pressed == null) pressed = HandlerOf<IPointerClickHandler>(over);
                e.clickCount = pressed == e.pointerPress && Time.unscaledTime - e.clickTime < 0.3f ? e.clickCount + 1 : 1;
                e.clickTime = Time.unscaledTime;
                e.pointerPress = pressed;
                e.rawPointerPress = over;
                e.pointerDrag = HandlerOf<IDragHandler>(over);
            }
            if (Input.GetMouseButtonUp(0))
            {
                Execute<IPointerUpHandler>(e.pointerPress, h => h.OnPointerUp(e));
                GameObject clickHandler = HandlerOf<IPointerClickHandler>(over);
                if (e.pointerPress != null && e.pointerPress == clickHandler && e.eligibleForClick)
                    Execute<IPointerClickHandler>(e.pointerPress, h => h.OnPointerClick(e));
                e.eligibleForClick = false;
                e.pointerPress = null;
                e.rawPointerPress = null;
                if (e.pointerDrag != null && e.dragging) Execute<IEndDragHandler>(e.pointerDrag, h => h.OnEndDrag(e));
                e.dragging = false;
                e.pointerDrag = null;
            }
            else if (Input.GetMouseButton(0) && e.pointerDrag != null)
            {
                if (!e.dragging && (pos - e.pressPosition).sqrMagnitude >= pixelDragThreshold * pixelDragThreshold)
                {
                    Execute<IBeginDragHandler>(e.pointerDrag, h => h.OnBeginDrag(e));
                    e.dragging = true;
                }
                if (e.dragging)
                {
                    if (e.pointerPress != e.pointerDrag)
                    {
                        Execute<IPointerUpHandler>(e.pointerPress, h => h.OnPointerUp(e));
                        e.eligibleForClick = false;
                        e.pointerPress = null;
                        e.rawPointerPress = null;
                    }
                    Execute<IDragHandler>(e.pointerDrag, h => h.OnDrag(e));
                }
            }
        }

        /// <summary>Sends exit to the objects the pointer left and enter to those it came over (their parents included).</summary>
        static void EnterExit(PointerEventData e, GameObject over)
        {
            if (e.pointerEnter == over) return;
            List<GameObject> oldChain = Chain(e.pointerEnter), newChain = Chain(over);
            foreach (GameObject g in oldChain) if (!newChain.Contains(g)) Execute<IPointerExitHandler>(g, h => h.OnPointerExit(e));
            e.pointerEnter = over;
            foreach (GameObject g in newChain) if (!oldChain.Contains(g)) Execute<IPointerEnterHandler>(g, h => h.OnPointerEnter(e));
        }

        static List<GameObject> Chain(GameObject go)
        {
            List<GameObject> l = new List<GameObject>();
            for (Transform t = go == null ? null : go.transform; t != null; t = t.parent) l.Add(t.gameObject);
            return l;
        }
    }
}
