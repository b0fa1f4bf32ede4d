using UnityEngine;

public class Billboard : MonoBehaviour {

    public Camera _targetCamera;
    Quaternion direction;

    void Start()
    {
        direction.x = this.transform.localRotation.x;
        direction.y = this.transform.localRotation.y;
        direction.z = this.transform.localRotation.z;
        direction.w = this.transform.localRotation.w;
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
            cam = Camera.current;
            if(cam == null)
                return;
        }

        Vector3 lookDir = cam.transform.position - this.transform.position;
        // Keeping only z makes the target the camera's x and y at the object's own z: object
        // (0,0,5) and camera (1,2,-10) give (1,2,5).
        lookDir.x = lookDir.y = 0;

        this.transform.LookAt(cam.transform.position - lookDir);
    }
}
