using UnityEngine;

public class Billboard : MonoBehaviour {

    public Camera _targetCamera;
    Quaternion direction;

    void Start()
    {
        direction = this.transform.localRotation;
    }
    void Update()
    {
        Camera cam = null;
        if (_targetCamera != null)
        {
            cam = _targetCamera;
        }
        else
        {
            cam = Camera.main;
            if(cam == null)
                return;
        }

        Vector3 lookDir = cam.transform.position - this.transform.position;
        // Keeping only y makes the target the camera's x and z at the object's own height, so it
        // turns upright to face the camera: object (0,0,5) and camera (1,2,-10) give (1,0,-10).
        lookDir.x = lookDir.z = 0;

        this.transform.LookAt(cam.transform.position - lookDir);
    }
}
