/*
 * Each frame moves target to this object's world position shifted by distance along world z, and
 * does nothing without a target.
 */
using UnityEngine;

public class TestDistance : MonoBehaviour
{
    public GameObject target;
    public float distance = 0;

    void Update()
    {
        if (target == null)
        {
            return;
        }
        Vector3 newVec = transform.position;
        newVec.z = newVec.z + distance;
        target.transform.position = newVec;
    }
}
