/*
 * Holds one child's settings and movement target; ChildAirBulletManager reads its speeds, cooldown
 * and bullet type, sets the target through SetMoveTarget and reads it back through GetMoveToPos
 * each frame.
 */
using SLua;
using UnityEngine;

[CustomLuaClass]
public class ChildAirPlainData
{
	public Transform obj;

	public int id;

	public float fRotateSpeedAdd;

	public float fRotateSpeed;

	public float fMoveSpeed;

	public float fRotateSpeedBullet;

	public float fRotateSpeedBigBullet;

	public float fMoveSpeedBullet;

	public int nBulletType;

	public bool bFollowWhenFire;

	public bool bRotateWhenFire;

	/// <summary>
	/// 0 idle, 1 moving, 2 firing, as set by the manager's Start and Stop methods.
	/// </summary>
	public int state;

	public float posAngle;

	public float posOffset;

	public float fUsedTime;

	public float fCD = 1f;

	public VirusData dataVirus;

	private int targetType;

	private Vector3 targetPos;

	private Transform targetTransform;

	private int targetID;

	private Vector3 offset = Vector3.zero;

	/// <summary>
	/// Type 1 places the child on a ring around the enemy at posAngle in radians, e.g. radius 40
	/// with posOffset 10 at angle 0 gives offset (50, 0). A null enemy leaves the target as it was.
	/// </summary>
	public void SetMoveTarget(int nType, VirusData dVirus, Transform tfTarget, Vector3 vOffset)
	{
		if (nType == 1)
		{
			if (dVirus == null)
			{
				return;
			}
			vOffset.x = Mathf.Cos(posAngle) * (dVirus.GetCurRadius() + posOffset);
			vOffset.y = Mathf.Sin(posAngle) * (dVirus.GetCurRadius() + posOffset);
			dataVirus = dVirus;
		}
		else if (nType == 2)
		{
			targetTransform = tfTarget;
		}
		else if (nType == 3)
		{
		}
		targetType = nType;
		offset = vOffset;
	}

	/// <summary>
	/// Type 1 follows its virus and keeps the last position once the virus dies, so dataVirus must
	/// be set. Type 2 follows the transform. Type 3 turns the offset into an absolute position.
	/// </summary>
	public Vector3 GetMoveToPos()
	{
		if (targetType == 1)
		{
			if (!dataVirus.IsDead())
			{
				targetPos = dataVirus.obj.localPosition;
			}
		}
		else if (targetType == 2)
		{
			if (targetTransform != null)
			{
				targetPos = targetTransform.localPosition;
			}
		}
		else if (targetType == 3)
		{
			targetPos = Vector3.zero;
		}
		return targetPos + offset;
	}

	public int GetTargetType()
	{
		return targetType;
	}
}
