/*
 * Plain collision records: a point in short coordinates, and a target with a dead flag, centre,
 * radius and point array.
 */
using UnityEngine;
public class CollisionPos
{
    public short x;
    public short y;
}
public class CollisionTargetData
{
    public bool dead = false;   // 是否已死亡
    public CollisionPos pos;
    public float radius;
    public CollisionPos[] circle;
}
