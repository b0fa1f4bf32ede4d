/*
 * Drives a set of child objects and the bullets they shoot, advanced once per frame through
 * UpdatePerFrame. Children are kept in a dictionary keyed by id and switch between idle, moving
 * and firing states through the Start and Stop methods. A firing child draws bullets from a
 * queue-backed pool into a flight list. UpdateBullets steers each bullet by its fly type, applies
 * damage through VirusSys and explosions through BulletBoomSys, then recycles it. The current
 * target is shared in curTarget and picked by selectTargetRule; rules 4–6 also steer the player
 * plane. Init and InitPool must run before any firing.
 */
using System;
using System.Collections.Generic;
using SLua;
using UI.Controller;
using UnityEngine;
using Utils;

[CustomLuaClass]
public class ChildAirBulletManager
{
	/// <summary>
	/// Invoked with a child's id in UpdateChildren on each frame that child's movement reaches its
	/// destination.
	/// </summary>
	public delegate void LuaCallBack(int id);

	/// <summary>
	/// Invoked with the virus type and id when a type 1 or type 2 bullet hits a virus flagged
	/// noBlood.
	/// </summary>
	public delegate void LuaAttackCallBack(int nType, int virusID);

	private List<ChildAirBulletData> _listChildBullet = new List<ChildAirBulletData>();

	private Dictionary<int, ChildAirPlainData> _dicChildrenData = new Dictionary<int, ChildAirPlainData>();

	public LuaCallBack childMoveComplete;

	public LuaAttackCallBack attackVirusEvent;

	/// <summary>
	/// tmpCount and the other tmp fields are scratch state shared across methods; a value only
	/// means something inside the call that last set it.
	/// </summary>
	private int tmpCount;

	/// <summary>
	/// Idle bullets, parented under tfParent at local origin and refilled by Recovery.
	/// </summary>
	private Queue<ChildAirBulletData> _poolBullet = new Queue<ChildAirBulletData>();

	private ComponentData paramData;

	private Transform _bulletRoot;

	private Transform tfParent;

	private Transform tfBulletTemplate;

	private VirusSys virusSys;

	private BulletBoomSys bulletBoomSys;

	public VirusData curTarget;

	/// <summary>
	/// smallestRate and biggestRate are only passed to VirusSys, by selection rules 5 and 6.
	/// </summary>
	public int smallestRate;

	public int biggestRate = 10;

	public float fuPaoScale = 1f;

	public float fuPaoRadius = 1f;

	public BigNumber fuPaoHuoLi;

	/// <summary>
	/// Selection rules: 1 biggest, 2 nearest to the plane, 3 smallest, 4 random, 5
	/// GetRateSmallestVirus, 6 GetRateBiggestVirus.
	/// </summary>
	public int selectTargetRule = 1;

	/// <summary>
	/// Fixed local y that UpdatePlaneAI sends the plane to.
	/// </summary>
	public float fPlaneAIPosY = -600f;

	public float SkillBullet_Param1;

	public float SkillBullet_Param2;

	public float SkillBullet_Param3;

	public float SkillBullet_Param4;

	public float SkillBullet_Param5;

	public float SkillBullet_Param6;

	public float SkillBullet_Param7;

	public float SkillBullet_Param8;

	public float SkillBullet_Param9;

	/// <summary>
	/// Local scale given to every bullet when it is created and again in Fire.
	/// </summary>
	private Vector3 defaultScale = new Vector3(60f, 60f, 1f);

	public int fuPaoQiangDuLevel;

	/// <summary>
	/// A value of zero or less disables the distance cut-off in MoveLerp; the default -1 keeps it
	/// off.
	/// </summary>
	public float bulletMaxDistance = -1f;

	private ChildAirPlainData tmpChild;

	private ChildAirBulletData tmpBullet;

	private float tmpRotateSpeed;

	private bool bNeedBigRotation;

	private bool bFired;

	private bool bArrived;

	private VirusData tmpVirusData;

	private Vector3 tmpCurPos;

	private List<ChildAirBulletData> _tmpList = new List<ChildAirBulletData>();

	/// <summary>
	/// Upper y bound used by rules 4–6; Init replaces it with half the screen height.
	/// </summary>
	private float maxPosY = 568f;

	private float tmpValueF;

	private int stepType;

	private Vector3 eulerAngle;

	private float tmpAngle;

	private Vector3 tmpMoveStep;

	private Vector3 tmpDir;

	private float tmpDis;

	private Vector3 tmpPos;

	/// <summary>
	/// Creates the pool parent if needed, placing it at x 9999 so pooled bullets sit far from the
	/// play area. Then stores the template and queues count new clones of it.
	/// </summary>
	public void InitPool(Transform tfTpl, int count)
	{
		// Unity's null check is also true after Clear has destroyed the parent, so a fresh parent
		// is built on the next InitPool.
		if (tfParent == null)
		{
			tfParent = new GameObject().transform;
			tfParent.position = new Vector3(9999f, 0f, 0f);
			tfParent.name = "ChildBulletPool";
		}
		tfBulletTemplate = tfTpl;
		SpriteRenderer templateRenderer = tfBulletTemplate.GetComponentInChildren<SpriteRenderer>();
		if (templateRenderer)
		{
			// Set on the template so every later clone inherits the bullet sorting order.
			templateRenderer.sortingOrder = BattleManager._sortingOrderBullet;
		}
		_poolBullet.Clear();
		for (int i = 0; i < count; i++)
		{
			ChildAirBulletData childAirBulletData = new ChildAirBulletData();
			childAirBulletData.obj = UnityEngine.Object.Instantiate(tfBulletTemplate).transform;
			childAirBulletData.obj.name = "ChildAirBullet" + i;
			childAirBulletData.obj.gameObject.SetActive(true);
			childAirBulletData.obj.SetParent(tfParent);
			childAirBulletData.obj.localPosition = Vector3.zero;
			childAirBulletData.obj.localScale = defaultScale;
			_poolBullet.Enqueue(childAirBulletData);
		}
		paramData = UIManager.GetLuaFuncParam();
	}

	/// <summary>
	/// Takes a pooled bullet, or builds a new one the same way InitPool does when the queue is
	/// empty.
	/// </summary>
	public ChildAirBulletData GetOne()
	{
		if (_poolBullet.Count > 0)
		{
			return _poolBullet.Dequeue();
		}
		ChildAirBulletData childAirBulletData = new ChildAirBulletData();
		childAirBulletData.obj = UnityEngine.Object.Instantiate(tfBulletTemplate).transform;
		childAirBulletData.obj.name = "ChildAirBullet";
		childAirBulletData.obj.gameObject.SetActive(true);
		childAirBulletData.obj.SetParent(tfParent);
		childAirBulletData.obj.localPosition = Vector3.zero;
		childAirBulletData.obj.localScale = defaultScale;
		return childAirBulletData;
	}

	/// <summary>
	/// Parks a bullet back in the queue and drops its virus reference; it does not remove the
	/// bullet from _listChildBullet.
	/// </summary>
	public void Recovery(ChildAirBulletData data)
	{
		data.dataVirus = null;
		data.obj.SetParent(tfParent);
		data.obj.localPosition = Vector3.zero;
		_poolBullet.Enqueue(data);
	}

	/// <summary>
	/// For each child, state 1 moves toward GetMoveToPos, state 2 fires on cooldown, and any other
	/// state is skipped. fUsedTime grows every frame in every state and serves as both the movement
	/// clock and the fire cooldown.
	/// </summary>
	public void UpdateChildren()
	{
		tmpCount = _dicChildrenData.Count;
		Dictionary<int, ChildAirPlainData>.Enumerator enumerator = _dicChildrenData.GetEnumerator();
		bFired = false;
		while (enumerator.MoveNext())
		{
			tmpChild = enumerator.Current.Value;
			tmpChild.fUsedTime += Time.deltaTime;
			if (tmpChild.state == 1)
			{
				// A virus-targeted child whose virus is missing or dead holds still instead of
				// chasing a stale position.
				if (tmpChild.GetTargetType() == 1 && (tmpChild.dataVirus == null || tmpChild.dataVirus.IsDead()))
				{
					continue;
				}
				// The turn rate ramps with time, e.g. 90 + 30 × 2 s = 150 degrees per second.
				tmpRotateSpeed = tmpChild.fRotateSpeed + tmpChild.fRotateSpeedAdd * tmpChild.fUsedTime;
				// The child's state stays 1 here; any reaction to arrival is left to the callback.
				if (FlyToTargetPos(tmpChild.obj, tmpChild.GetMoveToPos(), tmpRotateSpeed, tmpChild.fMoveSpeed, 0f, false, out bNeedBigRotation) && childMoveComplete != null)
				{
					childMoveComplete(tmpChild.id);
				}
			}
			else
			{
				if (tmpChild.state != 2)
				{
					continue;
				}
				// Type 1 bullets get a zero position and no virus, and fly straight along the
				// child's rotation.
				if (tmpChild.nBulletType == 1)
				{
					// Fires once the elapsed time passes fCD, then restarts the count, so a child
					// fires at most one shot per frame.
					if (tmpChild.fUsedTime > tmpChild.fCD)
					{
						tmpChild.fUsedTime = 0f;
						Fire(tmpChild, fuPaoHuoLi, Vector3.zero, null);
						bFired = true;
					}
				}
				else
				{
					if (tmpChild.dataVirus == null || tmpChild.dataVirus.IsDead())
					{
						continue;
					}
					if (tmpChild.bFollowWhenFire)
					{
						tmpChild.obj.localPosition = tmpChild.GetMoveToPos();
					}
					if (tmpChild.bRotateWhenFire)
					{
						// Points the child's up axis at its virus, using world positions.
						tmpChild.obj.rotation = Quaternion.FromToRotation(Vector3.up, (tmpChild.dataVirus.obj.position - tmpChild.obj.position).normalized);
					}
					if (tmpChild.fUsedTime > tmpChild.fCD)
					{
						tmpChild.fUsedTime = 0f;
						VirusData target = tmpChild.dataVirus;
						if (target == null)
						{
							target = curTarget;
						}
						Fire(tmpChild, fuPaoHuoLi, target.obj.localPosition, target);
						bFired = true;
					}
				}
			}
		}
		// Plays one sound per frame, however many children fired.
		if (bFired)
		{
			UtilTools.PlaySoundEffect("Sounds/battle/fire", 1f, false, 1f, null, 1, 0f);
		}
	}

	/// <summary>
	/// Moves every live bullet according to its fly type, then recycles the bullets that hit or
	/// left the area. Recycled bullets are gathered in _tmpList and removed after the loop, because
	/// removing during the indexed loop would skip entries.
	/// </summary>
	public void UpdateBullets()
	{
		tmpCount = _listChildBullet.Count;
		_tmpList.Clear();
		for (int i = 0; i < tmpCount; i++)
		{
			bArrived = false;
			tmpBullet = _listChildBullet[i];
			// Type 0 flies straight along its aim until it passes FlyToPos, then damages the virus
			// it was fired at.
			if (tmpBullet.nFlyType == 0)
			{
				bArrived = MoveForward(tmpBullet.obj, tmpBullet.FlyToPos, tmpBullet.rotateSpeed, tmpBullet.moveSpeed);
				if (bArrived)
				{
					bulletBoomSys.PlayBoom(tmpBullet.FlyToPos);
					virusSys.UpdateBlood(tmpBullet.dataVirus, tmpBullet.power);
					virusSys.BulletHitVirus(tmpBullet.dataVirus, 0);
					_tmpList.Add(tmpBullet);
				}
			}
			else if (tmpBullet.nFlyType == 1)
			{
				// Type 1 has no target: it moves along its up axis and hits whichever virus
				// VirusSys reports colliding at its position.
				tmpBullet.obj.localPosition += tmpBullet.obj.up * Time.deltaTime * tmpBullet.moveSpeed;
				tmpVirusData = virusSys.GetCollisionVirus(tmpBullet.obj.localPosition);
				if (tmpVirusData != null)
				{
					bArrived = true;
					bulletBoomSys.PlayBoom(tmpBullet.obj.localPosition);
					// noBlood viruses take no damage but are reported through attackVirusEvent.
					if (!tmpVirusData.noBlood)
					{
						virusSys.UpdateBlood(tmpVirusData, tmpBullet.power);
					}
					virusSys.BulletHitVirus(tmpVirusData, 0);
					_tmpList.Add(tmpBullet);
					if (tmpVirusData.noBlood && attackVirusEvent != null)
					{
						attackVirusEvent(tmpVirusData.nType, tmpVirusData.id);
					}
				}
				tmpVirusData = null;
			}
			else if (tmpBullet.nFlyType == 2)
			{
				// Type 2 homes in: FlyToPos tracks the living virus and stays at its last position
				// once the virus dies.
				if (tmpBullet.dataVirus != null && !tmpBullet.dataVirus.IsDead())
				{
					tmpBullet.FlyToPos = tmpBullet.dataVirus.obj.localPosition;
				}
				tmpBullet.fUsedTime += Time.deltaTime;
				// During the first second the bullet turns gradually; after that it snaps to face
				// the target every frame.
				bool bLookTarget = tmpBullet.fUsedTime > 1f;
				bArrived = FlyToTargetPos(tmpBullet.obj, tmpBullet.FlyToPos, tmpBullet.rotateSpeed, tmpBullet.moveSpeed, tmpBullet.virusRadius, bLookTarget, out bNeedBigRotation);
				// Once FlyToTargetPos reports a wide angle or a short distance, the faster turn
				// rate replaces the normal one for the rest of this flight.
				if (bNeedBigRotation)
				{
					tmpBullet.rotateSpeed = tmpBullet.rotateSpeedBig;
				}
				if (bArrived)
				{
					tmpVirusData = tmpBullet.dataVirus;
					bArrived = true;
					bulletBoomSys.PlayBoom(tmpBullet.obj.localPosition);
					if (!tmpVirusData.noBlood)
					{
						virusSys.UpdateBlood(tmpVirusData, tmpBullet.power);
					}
					virusSys.BulletHitVirus(tmpVirusData, 0);
					_tmpList.Add(tmpBullet);
					if (tmpVirusData.noBlood && attackVirusEvent != null)
					{
						attackVirusEvent(tmpVirusData.nType, tmpVirusData.id);
					}
					tmpVirusData = null;
				}
			}
			else if (tmpBullet.nFlyType == 3)
			{
				// Type 3 follows a live virus with MoveLerp and stops at half its radius; without
				// a live virus it falls back to straight flight.
				if (tmpBullet.dataVirus == null || tmpBullet.dataVirus.IsDead())
				{
					bArrived = MoveForward(tmpBullet.obj, tmpBullet.FlyToPos, tmpBullet.rotateSpeed, tmpBullet.moveSpeed);
				}
				else
				{
					bArrived = MoveLerp(tmpBullet.obj, tmpBullet.dataVirus.obj, tmpBullet.moveSpeed, tmpBullet.dataVirus.GetCurRadius() * 0.5f);
				}
				if (bArrived)
				{
					bulletBoomSys.PlayBoom(tmpBullet.obj.localPosition);
					virusSys.UpdateBlood(tmpBullet.dataVirus, tmpBullet.power);
					virusSys.BulletHitVirus(tmpBullet.dataVirus, 0);
					_tmpList.Add(tmpBullet);
				}
			}
			if (!bArrived)
			{
				Vector3 localPosition = tmpBullet.obj.localPosition;
				// A bullet that has not arrived is recycled once its local |x| exceeds 500 or its
				// local |y| exceeds 1000.
				if (!(Mathf.Abs(localPosition.x) > 500f))
				{
					if (!(Mathf.Abs(tmpBullet.obj.localPosition.y) > 1000f))
					{
						continue;
					}
				}
				_tmpList.Add(tmpBullet);
			}
		}
		tmpCount = _tmpList.Count;
		if (tmpCount <= 0)
		{
			return;
		}
		for (int j = 0; j < tmpCount; j++)
		{
			tmpBullet = _tmpList[j];
			_listChildBullet.Remove(tmpBullet);
			Recovery(tmpBullet);
		}
	}

	/// <summary>
	/// For rules 4–6 the plane AI is switched on and sent to the target's x at fPlaneAIPosY with
	/// speed rate 0.9. For other rules, any active AI control is switched off once and the rate
	/// reset to 1.
	/// </summary>
	public void UpdatePlaneAI()
	{
		if (selectTargetRule == 4 || selectTargetRule == 5 || selectTargetRule == 6)
		{
			if (curTarget != null && !curTarget.IsDead())
			{
				tmpCurPos = curTarget.obj.localPosition;
				tmpCurPos.y = fPlaneAIPosY;
				Singleton<BattleManager>.getInstance().PlainAISetPos(tmpCurPos);
				Singleton<BattleManager>.getInstance().bPlainAIController = true;
				Singleton<BattleManager>.getInstance().plainSpeedRate = 0.9f;
			}
		}
		else if (Singleton<BattleManager>.getInstance().bPlainAIController)
		{
			Singleton<BattleManager>.getInstance().bPlainAIController = false;
			Singleton<BattleManager>.getInstance().plainSpeedRate = 1f;
		}
	}

	/// <summary>
	/// Picks a new target when there is none or it is dead. It also picks again when the target
	/// IsUnHurt or has dropped below minPosY; in that case rules 1–3 also pass the current id to
	/// the lookup. A target that still IsUnHurt afterwards is cleared, so callers can get null.
	/// </summary>
	public VirusData GetCurTarget(float minPosY)
	{
		if (curTarget == null || curTarget.IsDead())
		{
			if (selectTargetRule == 1)
			{
				curTarget = virusSys.GetBiggestVirus(0, minPosY);
			}
			else if (selectTargetRule == 2)
			{
				curTarget = virusSys.GetNearestVirus(Singleton<BattleManager>.getInstance().GetPlainPos(), 9999f, minPosY, false, 0, 0, 0, 0);
			}
			else if (selectTargetRule == 3)
			{
				curTarget = virusSys.GetSmallestVirus(0, minPosY);
			}
			else if (selectTargetRule == 4)
			{
				curTarget = virusSys.GetVirusRandom(minPosY, maxPosY);
			}
			else if (selectTargetRule == 5)
			{
				curTarget = virusSys.GetRateSmallestVirus(minPosY, maxPosY, smallestRate);
			}
			else if (selectTargetRule == 6)
			{
				curTarget = virusSys.GetRateBiggestVirus(minPosY, maxPosY, biggestRate);
			}
		}
		else if (curTarget.IsUnHurt() || curTarget.obj.localPosition.y < minPosY)
		{
			if (selectTargetRule == 1)
			{
				curTarget = virusSys.GetBiggestVirus(curTarget.id, minPosY);
			}
			else if (selectTargetRule == 2)
			{
				curTarget = virusSys.GetNearestVirus(Singleton<BattleManager>.getInstance().GetPlainPos(), 9999f, minPosY, false, 0, curTarget.id, 0, 0);
			}
			else if (selectTargetRule == 3)
			{
				curTarget = virusSys.GetSmallestVirus(curTarget.id, minPosY);
			}
			else if (selectTargetRule == 4)
			{
				curTarget = virusSys.GetVirusRandom(minPosY, maxPosY);
			}
			else if (selectTargetRule == 5)
			{
				curTarget = virusSys.GetRateSmallestVirus(minPosY, maxPosY, smallestRate);
			}
			else if (selectTargetRule == 6)
			{
				curTarget = virusSys.GetRateBiggestVirus(minPosY, maxPosY, biggestRate);
			}
		}
		if (curTarget != null && curTarget.IsUnHurt())
		{
			curTarget = null;
		}
		return curTarget;
	}

	public bool IsCurTargetNull()
	{
		if (curTarget == null)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Children update first, so bullets fired this frame already move in the same UpdateBullets
	/// pass.
	/// </summary>
	public void UpdatePerFrame()
	{
		UpdateChildren();
		UpdateBullets();
		UpdatePlaneAI();
	}

	/// <summary>
	/// If no target is found, SetMoveTarget returns early and the child keeps its previous
	/// destination while switching to state 1.
	/// </summary>
	public void StartMoveToVirus(int childID, float minPosY)
	{
		if (_dicChildrenData.ContainsKey(childID))
		{
			ChildAirPlainData child = _dicChildrenData[childID];
			child.state = 1;
			child.fUsedTime = 0f;
			child.SetMoveTarget(1, GetCurTarget(minPosY), null, Vector3.zero);
		}
	}

	/// <summary>
	/// The offset is applied relative to tfPlain's local position on every frame.
	/// </summary>
	public void StartMoveToPlane(int childID, Transform tfPlain, Vector3 offset)
	{
		if (_dicChildrenData.ContainsKey(childID))
		{
			ChildAirPlainData child = _dicChildrenData[childID];
			child.state = 1;
			child.fUsedTime = 0f;
			child.SetMoveTarget(2, null, tfPlain, offset);
		}
	}

	/// <summary>
	/// Target type 3 uses the origin as its base, so the offset itself is the destination.
	/// </summary>
	public void StartMoveToPos(int childID, Vector3 offset)
	{
		if (_dicChildrenData.ContainsKey(childID))
		{
			ChildAirPlainData child = _dicChildrenData[childID];
			child.state = 1;
			child.fUsedTime = 0f;
			child.SetMoveTarget(3, null, null, offset);
		}
	}

	/// <summary>
	/// Unknown ids are ignored here and in the other per-child methods.
	/// </summary>
	public void StartFire(int childID)
	{
		if (_dicChildrenData.ContainsKey(childID))
		{
			ChildAirPlainData child = _dicChildrenData[childID];
			child.state = 2;
		}
	}

	/// <summary>
	/// UpdateChildren skips state 0: no movement and no firing, though the cooldown clock keeps
	/// counting.
	/// </summary>
	public void StopFire(int childID)
	{
		if (_dicChildrenData.ContainsKey(childID))
		{
			ChildAirPlainData child = _dicChildrenData[childID];
			child.state = 0;
		}
	}

	/// <summary>
	/// Moves curValue toward targetValue by at most stepValue. stepType is 0 when already within
	/// 0.01, -1 or 1 when it stepped down or up without arriving, and 2 when clamped onto the
	/// target. For example, 0 toward 10 by 3 gives 3 with type 1; by 12 it gives 10 with type 2.
	/// </summary>
	private float StepValue(float curValue, float targetValue, float stepValue, out int stepType)
	{
		tmpValueF = curValue - targetValue;
		stepType = 0;
		if (tmpValueF > 0.01f)
		{
			curValue -= stepValue;
			stepType = -1;
			if (curValue < targetValue)
			{
				curValue = targetValue;
				stepType = 2;
			}
		}
		else if (tmpValueF < -0.01f)
		{
			curValue += stepValue;
			stepType = 1;
			if (curValue > targetValue)
			{
				curValue = targetValue;
				stepType = 2;
			}
		}
		return curValue;
	}

	/// <summary>
	/// Turns tfFly, then moves it toward targetPos, returning true on arrival. If the frame's
	/// rotation step is smaller than the remaining angle, it slerps by step/angle (90°, 180°/s,
	/// 0.02 s → t 0.04); otherwise it snaps. Within 50 units, or when bLookTarget is set, it always
	/// snaps. bNeedBigRotate is set for angles of 90° or more, or when the bullet has not arrived
	/// and is within 300 units.
	/// </summary>
	public bool FlyToTargetPos(Transform tfFly, Vector3 targetPos, float fRotateSpeed, float fMoveSpeed, float fRadius, bool bLookTarget, out bool bNeedBigRotate)
	{
		tmpDir = (targetPos - tfFly.localPosition).normalized;
		Quaternion quaternion = Quaternion.FromToRotation(Vector3.up, tmpDir);
		tmpAngle = Vector3.Angle(tfFly.up, tmpDir);
		StepValue(0f, tmpAngle, fRotateSpeed * Time.deltaTime, out stepType);
		tmpDis = Vector3.Distance(targetPos, tfFly.localPosition);
		bNeedBigRotate = false;
		if (tmpAngle >= 90f)
		{
			bNeedBigRotate = true;
		}
		if (stepType == -1 || stepType == 1)
		{
			tfFly.localRotation = Quaternion.Slerp(tfFly.localRotation, quaternion, fRotateSpeed * Time.deltaTime / tmpAngle);
		}
		else if (stepType == 0 || stepType == 2)
		{
			tfFly.localRotation = quaternion;
		}
		if (tmpDis <= 50f || bLookTarget)
		{
			tfFly.localRotation = quaternion;
		}
		tmpMoveStep = tfFly.up * fMoveSpeed * Time.deltaTime;
		// Arrival needs this frame's step to cover the remaining gap on both x and y; the position
		// is then set exactly on the target.
		if (Mathf.Abs(tmpMoveStep.x) >= Mathf.Abs(targetPos.x - tfFly.localPosition.x) && Mathf.Abs(tmpMoveStep.y) >= Mathf.Abs(targetPos.y - tfFly.localPosition.y))
		{
			tfFly.localPosition = targetPos;
			return true;
		}
		tfFly.localPosition += tmpMoveStep;
		// tmpDis was measured before this move, so the radius test uses the start-of-frame
		// distance.
		if (tmpDis < fRadius)
		{
			return true;
		}
		if (tmpDis < 300f)
		{
			bNeedBigRotate = true;
		}
		return false;
	}

	/// <summary>
	/// Does not turn, so the bullet keeps its firing direction. It snaps onto targetPos once a
	/// single step covers either the x gap or the y gap.
	/// </summary>
	public bool MoveForward(Transform tfFly, Vector3 targetPos, float fRotateSpeed, float fMoveSpeed)
	{
		tmpMoveStep = tfFly.up * fMoveSpeed * Time.deltaTime;
		if (Mathf.Abs(tmpMoveStep.x) >= Mathf.Abs(targetPos.x - tfFly.localPosition.x) || Mathf.Abs(tmpMoveStep.y) >= Mathf.Abs(targetPos.y - tfFly.localPosition.y))
		{
			tfFly.localPosition = targetPos;
			return true;
		}
		tfFly.localPosition += tmpMoveStep;
		return false;
	}

	/// <summary>
	/// Always faces the target and checks where one step would land. It takes the step and finishes
	/// if that point is within 1 unit, or farther than bulletMaxDistance when that value is
	/// positive.
	/// </summary>
	public bool MoveLerp(Transform tfFly, Transform tfTarget, float fMoveSpeed, float fCompleteDistance)
	{
		tfFly.localRotation = Quaternion.FromToRotation(Vector3.up, (tfTarget.localPosition - tfFly.localPosition).normalized);
		tmpMoveStep = tfFly.up * fMoveSpeed * Time.deltaTime;
		float distance = Vector3.Distance(tfFly.localPosition + tmpMoveStep, tfTarget.localPosition);
		if (distance < 1f)
		{
			tfFly.localPosition += tmpMoveStep;
			return true;
		}
		if (bulletMaxDistance > 0f && distance > bulletMaxDistance)
		{
			tfFly.localPosition += tmpMoveStep;
			return true;
		}
		// Lerping from the target toward the bullet by fCompleteDistance / distance leaves the
		// bullet exactly fCompleteDistance from the target centre, e.g. 100 away with 20 gives t
		// 0.2 and a point 20 units out.
		if (distance <= fCompleteDistance)
		{
			distance = Vector3.Distance(tfFly.localPosition, tfTarget.localPosition);
			tmpPos = Vector3.Lerp(tfTarget.localPosition, tfFly.localPosition, fCompleteDistance / distance);
			tfFly.localPosition = tmpPos;
			return true;
		}
		// Otherwise it snaps onto the target when one step covers either the x gap or the y gap.
		if (Mathf.Abs(tmpMoveStep.x) >= Mathf.Abs(tfTarget.localPosition.x - tfFly.localPosition.x) || Mathf.Abs(tmpMoveStep.y) >= Mathf.Abs(tfTarget.localPosition.y - tfFly.localPosition.y))
		{
			tfFly.localPosition = tfTarget.localPosition;
			return true;
		}
		tfFly.localPosition += tmpMoveStep;
		return false;
	}

	/// <summary>
	/// Add and Del only change the flight list, not the pool.
	/// </summary>
	public void Add(ChildAirBulletData data)
	{
		_listChildBullet.Add(data);
	}

	public void Del(ChildAirBulletData data)
	{
		_listChildBullet.Remove(data);
	}

	/// <summary>
	/// Linear search that returns null when no bullet has that id.
	/// </summary>
	public ChildAirBulletData GetByID(int id)
	{
		for (int i = 0; i < _listChildBullet.Count; i++)
		{
			if (_listChildBullet[i].id == id)
			{
				return _listChildBullet[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Must run before Fire and UpdateBullets, which use the root and both systems.
	/// </summary>
	public void Init(Transform bulletRoot, VirusSys sys, BulletBoomSys boomSys)
	{
		_bulletRoot = bulletRoot;
		virusSys = sys;
		bulletBoomSys = boomSys;
		maxPosY = Singleton<BattleManager>.getInstance().GetScreenHeight() / 2f;
	}

	/// <summary>
	/// Any existing entry for the id is replaced by a fresh default object.
	/// </summary>
	public ChildAirPlainData CreateChildData(int childID)
	{
		if (_dicChildrenData.ContainsKey(childID))
		{
			_dicChildrenData.Remove(childID);
		}
		ChildAirPlainData childAirPlainData = new ChildAirPlainData();
		_dicChildrenData.Add(childID, childAirPlainData);
		return childAirPlainData;
	}

	/// <summary>
	/// Draws a bullet from the pool, copies the child's bullet settings, and starts it at the
	/// child's world position under _bulletRoot. Type 0 is aimed at posTarget from the child's
	/// local position; types 1–3 copy the child's rotation.
	/// </summary>
	public void Fire(ChildAirPlainData plainData, BigNumber power, Vector3 posTarget, VirusData dTarget)
	{
		ChildAirBulletData bullet = GetOne();
		bullet.nFlyType = plainData.nBulletType;
		bullet.ownerid = plainData.id;
		bullet.power = power;
		bullet.rotateSpeed = plainData.fRotateSpeedBullet;
		bullet.rotateSpeedBig = plainData.fRotateSpeedBigBullet;
		bullet.moveSpeed = plainData.fMoveSpeedBullet;
		bullet.FlyToPos = posTarget;
		bullet.dataVirus = dTarget;
		bullet.obj.SetParent(_bulletRoot);
		bullet.obj.localScale = defaultScale;
		bullet.obj.position = plainData.obj.position;
		bullet.fUsedTime = 0f;
		if (dTarget != null)
		{
			bullet.virusRadius = dTarget.GetCurRadius();
		}
		if (plainData.nBulletType == 0)
		{
			bullet.obj.localRotation = Quaternion.FromToRotation(Vector3.up, (posTarget - plainData.obj.localPosition).normalized);
		}
		else if (plainData.nBulletType == 1)
		{
			bullet.obj.localRotation = plainData.obj.localRotation;
		}
		else if (plainData.nBulletType == 2)
		{
			bullet.obj.localRotation = plainData.obj.localRotation;
		}
		else if (plainData.nBulletType == 3)
		{
			bullet.obj.localRotation = plainData.obj.localRotation;
		}
		_listChildBullet.Add(bullet);
	}

	/// <summary>
	/// For 12005, every in-flight bullet gets a uniform scale of SkillBullet_Param2 and the current
	/// fuPaoHuoLi as its power; other values change nothing.
	/// </summary>
	public void UpdateChaoJiWuQiBuff(int nType, bool bFlag)
	{
		if (nType == 12005)
		{
			tmpCount = _listChildBullet.Count;
			for (int i = 0; i < tmpCount; i++)
			{
				tmpBullet = _listChildBullet[i];
				tmpBullet.obj.localScale = Vector3.one * SkillBullet_Param2;
				tmpBullet.power = fuPaoHuoLi;
			}
		}
		else if (nType == 12006)
		{
		}
	}

	/// <summary>
	/// Destroys the in-flight bullet objects and the pool parent, which in Unity also destroys the
	/// pooled bullets beneath it, then forgets every child. InitPool must run again before any
	/// firing.
	/// </summary>
	public void Clear()
	{
		_tmpList.Clear();
		tmpCount = _listChildBullet.Count;
		for (int i = 0; i < tmpCount; i++)
		{
			tmpBullet = _listChildBullet[i];
			tmpBullet.dataVirus = null;
			if (tmpBullet.obj != null)
			{
				UnityEngine.Object.Destroy(tmpBullet.obj.gameObject);
			}
		}
		_listChildBullet.Clear();
		_poolBullet.Clear();
		if (tfParent != null)
		{
			UnityEngine.Object.Destroy(tfParent.gameObject);
		}
		_dicChildrenData.Clear();
		tmpChild = null;
		tmpBullet = null;
	}
}
