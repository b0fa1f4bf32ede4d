/*
 * Each frame, copies the target's position in local or world space, depending on bLocal, and does
 * nothing while no target is set.
 */
using SLua;
using UnityEngine;

[CustomLuaClass]
public class FollowMono : MonoBehaviour
{
    public Transform tfTarget;

    public bool bLocal;

    private void Update()
    {
        if (tfTarget == null)
        {
            return;
        }
        if (bLocal)
        {
            base.transform.localPosition = tfTarget.localPosition;
        }
        else
        {
            base.transform.position = tfTarget.position;
        }
    }
}
