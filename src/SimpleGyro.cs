/*
 * Each LateUpdate, eases a UI element's local position toward an offset built from the
 * accelerometer reading, then clamps its anchored position to ±offset around where it started.
 */
using UnityEngine;

public class SimpleGyro : MonoBehaviour
{
    private Vector3 originalPosition;

    private Vector3 m_MobileOrientation;

    private RectTransform rectTF;

    public float maxOffsetX = -17f;
    public float maxOffsetY = -15f;
    public float offset = 15f;
    public float posFactor = 2f;
    public float lerpFactor = 20f;

    private Vector2 maxAnchoredPos = Vector2.zero;
    private Vector2 minAnchoredPos = Vector2.zero;
    // Use this for initialization
    void Start()
    {
        rectTF = transform.GetComponent<RectTransform>();
        maxAnchoredPos.x = rectTF.anchoredPosition.x + offset;
        maxAnchoredPos.y = rectTF.anchoredPosition.y + offset;
        minAnchoredPos.x = rectTF.anchoredPosition.x - offset;
        minAnchoredPos.y = rectTF.anchoredPosition.y - offset;
        originalPosition = transform.position;
    }

    void LateUpdate()
    {
        m_MobileOrientation = Vector3.zero;
        m_MobileOrientation.x = Input.acceleration.x;
        m_MobileOrientation.y = Input.acceleration.y;
        m_MobileOrientation.z = Input.acceleration.z;

        // The x sign is inverted and the y reading is shifted by 0.5, while z is used raw. With
        // the defaults, a reading of (0.2, -0.5, -0.8) gives (3.4, 0, -0.8), and posFactor 2 makes
        // the target (6.8, 0, -1.6).
        Vector3 vec = new Vector3(m_MobileOrientation.x * -1 * maxOffsetX, (m_MobileOrientation.y * -1 - 0.5f) * maxOffsetY, m_MobileOrientation.z);
        // At 60 fps, t = deltaTime × 20 is about 0.33, so a third of the gap closes each frame.
        // Vector3.Lerp clamps t, so any frame of 0.05 s or longer snaps straight to the target.
        transform.localPosition = Vector3.Lerp(transform.localPosition, vec * posFactor, Time.deltaTime * lerpFactor);
        // The clamp runs after the lerp in the same frame, so the square always wins over the tilt
        // target.
        if (rectTF.anchoredPosition.y > maxAnchoredPos.y)
        {
            rectTF.anchoredPosition = new Vector2(rectTF.anchoredPosition.x, maxAnchoredPos.y);
        }
        else if (rectTF.anchoredPosition.y < minAnchoredPos.y)
        {
            rectTF.anchoredPosition = new Vector2(rectTF.anchoredPosition.x, minAnchoredPos.y);
        }

        if (rectTF.anchoredPosition.x > maxAnchoredPos.x)
        {
            rectTF.anchoredPosition = new Vector2(maxAnchoredPos.x, rectTF.anchoredPosition.y);
        }
        else if (rectTF.anchoredPosition.x < minAnchoredPos.x)
        {
            rectTF.anchoredPosition = new Vector2(minAnchoredPos.x, rectTF.anchoredPosition.y);
        }
    }
}
