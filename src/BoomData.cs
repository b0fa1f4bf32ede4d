/*
 * Drives one short hit blast. Init resets the blast and smoke transforms and gives every child
 * sprite one sorting order. Update is then called each frame with the frame time: it shrinks the
 * blast, moves the smoke outward and enlarges it, and returns false once 0.15 s have passed so the
 * owner can recycle it.
 */
using UnityEngine;

public class BoomData
{
    public Transform obj;
    public Transform tfBoom;
    public Transform tfSmoke1;

    private float usedTime;
    private float actionTime = 0.15f;
    private Vector3 tmpV3 = Vector3.one;

    private float tmpValue;

    public void Init(int sortingOrder)
    {
        usedTime = 0;
        tfBoom.localScale = Vector3.one;

        tfSmoke1.localScale = Vector3.one * 0.5f;
        tmpV3.x = 1;
        tmpV3.y = 0;
        tfSmoke1.localPosition = tmpV3;

        SpriteRenderer[] aList = obj.GetComponentsInChildren<SpriteRenderer>();
        foreach (SpriteRenderer render in aList)
        {
            render.sortingOrder = sortingOrder;
        }
    }

    public bool Update(float deltaTime)
    {
        // The check runs before time is added, so the frame that first passes 0.15 s still
        // animates and returns true.
        if (usedTime > actionTime)
        {
            return false;
        }

        usedTime += deltaTime;

        //boom
        tmpValue = 2 - usedTime * 14;
        // Blast scale falls from 2 at 14 per second; at 0.1 s it is 0.6, and at 0.15 s it is −0.1,
        // which snaps to 0.
        if (tmpValue < 0.05f)
        {
            tmpValue = 0;
        }
        tmpV3.x = tmpValue;
        tmpV3.y = tmpValue;
        tfBoom.localScale = tmpV3;

        tmpValue = usedTime + 1;
        // The smoke's x offset is 0.3 + 0.6·(t+1), which is 0.9 at t=0 and about 0.99 at 0.15 s.
        tmpV3.x = 0.3f + tmpValue * 0.6f;
        tmpV3.y = 0;
        tfSmoke1.localPosition = tmpV3;

        // The smoke grows as it drifts, from 0.9 at t=0.
        tmpV3.x = 0.3f + tmpValue * 0.6f;
        tmpV3.y = 0;
        if (tmpV3.x < 0.05f)
        {
            tmpV3.x = 0;
        }
        tmpV3.y = tmpV3.x;
        tfSmoke1.localScale = tmpV3;

        return true;
    }
}
