/*
 * Plain data record with no behavior, exposed to Lua by the CustomLuaClass attribute. Both
 * rotation speeds default to 210, and the other fields start at C# zero values.
 */
using UnityEngine;
using SLua;

[CustomLuaClass]
public class ChildAirBulletData
{
    public int id;
    public int state;//0-can move,1-stop,fire
    public int nFlyType;//0-linear 1sec,1-curve
    public int ownerid;

    public Transform obj;
    public float moveSpeed;
    public float rotateSpeed = 210;
    public float rotateSpeedBig = 210;
    public BigNumber power;
    public Vector3 FlyToPos;

    public VirusData dataVirus;

    public float virusRadius;
    
    public float fUsedTime;//(linear:most 6sec)
}
