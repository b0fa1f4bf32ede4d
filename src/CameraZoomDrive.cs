/*
 * Moves and zooms the camera on this GameObject from input each frame: the scroll wheel changes
 * field of view, W/S/A/D translate it, and holding the middle mouse button pans it against the
 * mouse motion.
 */
using UnityEngine;

public class CameraZoomDrive : MonoBehaviour
{
    private Camera cam;
    private int speed = 10;
    private float middleMoveSpeed = 20;

    // Use this for initialization
    void Start()
    {
        // Expects a Camera on this same GameObject.
        cam = GetComponent<Camera>();
    }

    // Update is called once per frame
    void Update()
    {
        // Each frame with scroll input changes the field of view by exactly 1 degree, however far
        // the wheel turned.
        if (Input.GetAxis("Mouse ScrollWheel") > 0)
        {
            cam.fieldOfView = cam.fieldOfView - 1;
        }

        if (Input.GetAxis("Mouse ScrollWheel") < 0)
        {
            cam.fieldOfView = cam.fieldOfView + 1;
        }

        // W and S move along the local y axis 50 times faster than A and D move along x; at speed
        // 10 and 60 fps that is about 8.3 units per frame versus about 0.17.
        if (Input.GetKey(KeyCode.W))
        {
            transform.Translate(new Vector3(0, -50 * speed * Time.deltaTime, 0));
        }

        if (Input.GetKey(KeyCode.S))
        {
            transform.Translate(new Vector3(0, 50 * speed * Time.deltaTime, 0));
        }

        if (Input.GetKey(KeyCode.A))
        {
            transform.Translate(new Vector3(speed * Time.deltaTime, 0, 0));
        }

        if (Input.GetKey(KeyCode.D))
        {
            transform.Translate(new Vector3(-speed * Time.deltaTime, 0, 0));
        }

        //中键
        if (Input.GetMouseButton(2))
        {
            // Mouse deltas are already per frame, so this pan is not scaled by Time.deltaTime.
            transform.Translate(middleMoveSpeed * Vector3.left * Input.GetAxis("Mouse X"));
            transform.Translate(middleMoveSpeed * Vector3.down * Input.GetAxis("Mouse Y"));
        }
    }
}
