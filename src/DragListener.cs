/*
 * Lets the user drag this UI element inside its parent RectTransform. On press it stores the gap
 * between the element's anchored position and the pointer, converted into the parent's local
 * space. While dragging it places the element at the pointer plus that gap, so the element does
 * not jump to the pointer. A press that starts on another object blocks dragging until release;
 * release clears both the gap and the block.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DragListener : MonoBehaviour, IPointerDownHandler,IDragHandler, IPointerUpHandler, IEndDragHandler, IPointerEnterHandler, IPointerExitHandler
{
    private RectTransform canvas;
    private RectTransform imgRect;
    private Vector2 offset;
    private Vector3 imgReduceScale = new Vector3(0.8f, 0.8f, 1);

    private Vector3 imgNormalScale = new Vector3(1, 1, 1);

    /// <summary>
    /// Set to false when a press begins off this object, and reset to true only in OnPointerUp.
    /// </summary>
    private bool m_clickRight = true;


    void Start()
    {
        offset = Vector3.zero;
        // The parent RectTransform is the space that pointer positions are converted into, so the
        // element must have a RectTransform parent.
        canvas = gameObject.transform.parent.GetComponent<RectTransform>();
        imgRect = GetComponent<RectTransform>();
    }

    #region IPointerDownHandler接口实现

    public void OnPointerDown(PointerEventData eventData)
    {
        if (eventData.pointerEnter != gameObject)
        {
            m_clickRight = false;
            return;
        }

        Vector2 screenPos = eventData.position;
        Vector2 localPos;
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas, screenPos, eventData.enterEventCamera,
            out localPos))
        {
            // Example: anchored (100,50) with the pointer at local (90,40) gives an offset of
            // (10,10).
            offset = imgRect.anchoredPosition - localPos;
        }
    }

    #endregion

    #region IDragHandler接口实现

    public void OnDrag(PointerEventData eventData)
    {

        // Moves the element only when it was entered, pressed and dragged itself, so a drag that
        // starts elsewhere cannot carry it.
        if (eventData.pointerEnter != gameObject || eventData.pointerPress != gameObject || eventData.pointerDrag != gameObject)
            return;
        if (!m_clickRight)
            return;

        Vector2 screenPos = eventData.position;
        Vector2 localPos;
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas, screenPos, eventData.enterEventCamera,
            out localPos))
        {
            // Continuing the example, the pointer at (120,60) puts the element at (130,70).
            imgRect.anchoredPosition = offset + localPos;
        }
    }

    #endregion

    #region IPointerUpHandler接口实现

    public void OnPointerUp(PointerEventData eventData)
    {
        offset = Vector3.zero;
        m_clickRight = true;
    }

    #endregion

    #region IEndDragHandler接口实现

    public void OnEndDrag(PointerEventData eventData)
    {
        offset = Vector3.zero;
    }

    #endregion

    #region IPointerEnterHandler和IPointerExitHandler接口实现

    public void OnPointerEnter(PointerEventData eventData)
    {
    }

    public void OnPointerExit(PointerEventData eventData)
    {
    }

    #endregion
}
