/*
 * Shifts a UI element each frame by the accelerometer's x and y, and keeps its anchored position
 * inside a square of ±offset around where it started.
 */
using UnityEngine;

public class SimpleAcceleration : MonoBehaviour
{
    private RectTransform rectTF;
    public float speed = 30.0F;
    private Vector2 maxAnchoredPos = Vector2.zero;
    private Vector2 minAnchoredPos = Vector2.zero;
    /// <summary>
    /// Half the side of the allowed square. With a start of (0, 0) and 15, each axis stays within
    /// -15..15.
    /// </summary>
    private float offset = 15f;
    void Start()
    {
        rectTF = transform.GetComponent<RectTransform>();
        maxAnchoredPos.x = rectTF.anchoredPosition.x+offset;
        maxAnchoredPos.y = rectTF.anchoredPosition.y+offset;
        minAnchoredPos.x = rectTF.anchoredPosition.x-offset;
        minAnchoredPos.y = rectTF.anchoredPosition.y-offset;
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 dir = Vector2.zero;

        dir.x = Input.acceleration.x;

        dir.y = Input.acceleration.y;

        Vector2 tmpOffset = dir * speed * Time.deltaTime;
        // The move is acceleration × speed × deltaTime, so (0.5, 0) at 30 over 0.02 s gives 0.3 on
        // x. The anchored-position clamps below then pull back anything past the square.
        transform.Translate(tmpOffset);

        if(rectTF.anchoredPosition.y > maxAnchoredPos.y)
        {
            rectTF.anchoredPosition = new Vector2(rectTF.anchoredPosition.x,maxAnchoredPos.y);
        }else if(rectTF.anchoredPosition.y < minAnchoredPos.y)
        {
            rectTF.anchoredPosition = new Vector2(rectTF.anchoredPosition.x,minAnchoredPos.y);
        }

        if(rectTF.anchoredPosition.x > maxAnchoredPos.x)
        {
            rectTF.anchoredPosition = new Vector2(maxAnchoredPos.x,rectTF.anchoredPosition.y);
        }else if(rectTF.anchoredPosition.x < minAnchoredPos.x)
        {
            rectTF.anchoredPosition = new Vector2(minAnchoredPos.x,rectTF.anchoredPosition.y);
        }
    }
}
