/*
 * Turns UI drags into callbacks. On begin it records the offset between this object and the
 * pointer's point on the parent's plane, then shows cellShow at reduced alpha. During the drag it
 * moves cellShow with the pointer, keeping that offset. At the end it hides cellShow and reports
 * the drop target. rt is taken from the parent in Start.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using SLua;
[CustomLuaClass]
public class DragEvent : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public delegate void OnDragDelegate(GameObject startObj);

    public delegate void OnDragEndDelegate(GameObject startObj, GameObject endObj);
    public float setAlpha = 0.5f; //设置拖动时候显示的透明度
    private RectTransform rt;
    //用于在拖动的时候对UI精灵的位置校正
    private Vector3 offSet;
    public GameObject cellShow;
    public OnDragDelegate onBeginDrag;
    public OnDragDelegate onDrag;
    public OnDragEndDelegate onEndDrag;
    public bool bFindParent = true;

    // Use this for initialization
    void Start()
    {
        rt = this.transform.parent as RectTransform;
    }

    //on 响应
    public void OnBeginDrag(PointerEventData eventData)
    {
        Vector3 worldPoint;
        RectTransformUtility.ScreenPointToWorldPointInRectangle(rt, eventData.position, eventData.pressEventCamera, out worldPoint);
        // With the object at (100,50,0) and the pointer at (90,40,0), the offset is (10,10,0), so
        // the grab point stays under the pointer.
        offSet = this.transform.position - worldPoint;

        if (cellShow != null)
        {
            cellShow.SetActive(true);
            // cellShow must carry a CanvasGroup for this alpha.
            cellShow.GetComponent<CanvasGroup>().alpha = setAlpha;
        }

        if (onBeginDrag != null)
        {
            onBeginDrag(this.gameObject);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector3 worldPoint;
        RectTransformUtility.ScreenPointToWorldPointInRectangle(rt, eventData.position, eventData.pressEventCamera, out worldPoint);
        // Moves the preview rather than this object; cellShow has to be assigned both here and in
        // OnEndDrag.
        cellShow.transform.position = worldPoint + offSet;

        if (onDrag != null)
        {
            onDrag(this.gameObject);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        GameObject go = null;
        //找父类
        if (bFindParent)
        {
            RaycastResult result = eventData.pointerCurrentRaycast;
            // The parent of the object hit becomes the drop target; there is none over empty
            // space or a root object.
            if (result.gameObject != null && result.gameObject.transform.parent != null)
                go = result.gameObject.transform.parent.gameObject;

        }
        else
        {
            // Without the parent lookup, the hit object itself is reported, which is null over
            // empty space.
            go = eventData.pointerCurrentRaycast.gameObject;
        }
        cellShow.SetActive(false);
        if (onEndDrag != null)
        {
            onEndDrag(this.gameObject, go);
        }
    }
}
