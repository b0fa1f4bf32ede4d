using UnityEngine;

/// <summary>
/// Fits the camera to the 640-wide design: curHeight is the logical screen height for that width,
/// and the orthographic camera shows half of it above and below its centre.
/// </summary>
public class CameraAjustor : MonoBehaviour
{
    public const float DesignWidth = 640f;
    public float curHeight;

    void Awake()
    {
        curHeight = DesignWidth * Screen.height / Screen.width;
        Camera cam = GetComponent<Camera>();
        if (cam != null) cam.orthographicSize = curHeight / 2f;
    }
}
