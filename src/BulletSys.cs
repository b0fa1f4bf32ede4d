/*
 * Fires rows of bullets upward, moves them every frame, tests them against the collision grid and
 * recycles them. Rows (BulletArray) and bullets (BulletData) come from two queues. A pooled row
 * keeps its bullets as children, so a row requested again with the same count needs no bullet
 * changes. UpdatePerFrame advances and hit-tests every live row, returns finished rows to the pool
 * after its loop, then fires volleys for the main and help planes every perFireFrames frames. Init
 * must run before firing, and SetFireSpeed must run before the steady firing branch because it
 * builds midArray.
 */
using UnityEngine;
using UnityEngine.U2D;
using System.Collections;
using System.Collections.Generic;
using SLua;

public class BulletData
{
    public Transform obj;
    public SpriteRenderer sprite;
	public int owner;	// 攻击我(我孵化的子弹)的僵尸id
	public bool bHide;	// 隐藏(碰撞后就隐藏，显示特效)
    /// <summary>
    /// This value is used as the index nType - 1 into bulletSprites. FireBulletArray swaps the
    /// sprite only when this differs from the requested type.
    /// </summary>
    public int nType = 1;
}

public class BulletArray
{
	// 距离增量(供每个子弹移动宽度越来越大)
	public float distance;
	// 攻击力
	public BigNumber power;
	// 数量
	public int nCount;
	// 根节点
	public Transform objArray;
	// 子弹
	public List<BulletData> _list;

	public char[] cPower;		// 攻击单数字图片用

	public Vector3 planePos;
	public bool end;
}

[CustomLuaClass]
public class BulletSys 
{
    // 子弹池结构
    Queue<BulletData> _bulletPool = new Queue<BulletData>();
	// 阵列池结构
	Queue<BulletArray> _arrayPool = new Queue<BulletArray>();
    // 发射的阵列
    List<BulletArray> _bulletList = new List<BulletArray>();

    GameObject bulletTemplate;
    /// <summary>
    /// tfParent is the parking node that InitBulletPool places at (0, 9999, 0), and pooled rows and
    /// bullets sit under it. Rows move under tfBulletRoot while they fly.
    /// </summary>
    Transform tfParent;
	Transform tfBulletRoot;
    
    #region 连发计算中需要的变量
    BulletData tmpBullet;
    BulletArray tmpArray;
    /// <summary>
    /// UpdateDistance also writes tmpPos, so UpdatePerFrame re-reads tmpPos after calling it.
    /// </summary>
    Vector3 tmpPos;
    List<BulletData> tmpList;
    float tmpX;
    float tmpY;
    float lastY = 0f;
	double lastTime = 0;
	float tmpDis = 0;
	int tmpTarget = 0;
	float tmpOffset = 0;
	int tmpCount = 0;

    BulletCollisionDetection collisionSys;

    Vector3 tmpPlanePos;
	Vector3 tmpBulletPos;
#endregion
	VirusSys virusSys;
	BulletBoomSys bulletBoomSys;
    
    int tmpBulletNum = 0;
    /// <summary>
    /// These hold the bullets per volley while the count ramps toward bulletNumCount, kept
    /// separately for the main and help planes.
    /// </summary>
    int bulletNumCur = 1;
    int helpBulletNumCur = 1;

    int bulletNumCount = 1;
    
    bool bFiring = false;
    bool bHelpFiring = false;

    int fireTimes = 0;
    int helpFireTimes = 0;
    /// <summary>
    /// Number of volleys in 60 frames, set by SetFireSpeed. midArray has this many slots, and
    /// fireTimes wraps at this value.
    /// </summary>
    int perSecondFireTimes = 1;
    
    int waitFrames = 10;
    int helpWaitFrames = 10;
    /// <summary>
    /// Alternates frames; the rows' transforms move only on every second frame.
    /// </summary>
    int moveWaitFrames = 2;

    float pressTime = 0f;
    float helpPressTime = 0f;

    /// <summary>
    /// The distance a row gains per frame; it is not scaled by deltaTime.
    /// </summary>
    float moveSpeed = 2000f;
    int bulletType = 1;
    int extraBullet = 0;

    Vector3 v3LastFramePlanePos = new Vector3();

    int[] midArray;
    int tmp_num = 0;

    VirusData tmpData;

	Vector3 v3Zero = Vector3.zero;
	Vector3 tmpBoomPos = Vector3.one;

    Vector3 defaultScale = new Vector3(60f, 60f, 1f);
    Vector3 farAwayPos = new Vector3(0f, 9999f, 0f);
    Vector3 zeroPos = Vector3.zero;

    List<Sprite> bulletSprites = new List<Sprite>();

    /// <summary>
    /// Tops the pool up to poolSize and never shrinks it. bulletTemplate must already be set, which
    /// Init does before calling.
    /// </summary>
    void InitBulletPool(int poolSize)
    {
        if (tfParent == null)
        {
            tfParent = (new GameObject()).transform;
            tfParent.position = farAwayPos;
            tfParent.name = "ButtetPool";
        }
        
        if (_bulletPool.Count < poolSize)
        {
            for (int i = _bulletPool.Count; i < poolSize; i++)
            {
                BulletData data = new BulletData();
                data.obj = GameObject.Instantiate(bulletTemplate).transform;
                data.obj.name = "Bullet" + i.ToString();
                data.obj.SetParent(tfParent);
                data.obj.localPosition = zeroPos;
                data.sprite = data.obj.Find("Sprite").GetComponent<SpriteRenderer>();
                
                _bulletPool.Enqueue(data);
            }
        }
    }

	// 这里可能要考虑子弹过多的清理，为了操作时清理频繁数量不可控(不是主角在操作，无法预估频繁程度)，每个阵列都设置有最大缓存子弹数，保存下来的为拓展出来的
	public void GetBullets(int count, ref BulletArray bulletArray)
    {
		// Fills the row up to count. When pool plus list exceeds count, everything comes from the
		// pool: list 2, pool 5, count 6 takes 4. Otherwise the pool is emptied and the rest is
		// instantiated: list 2, pool 1, count 6 takes 1 and creates 3.
		if (_bulletPool.Count + bulletArray._list.Count > count)
        {
			int value = count - bulletArray._list.Count;

			for (int i = 0; i < value; i++)
            {
                tmpBullet = _bulletPool.Dequeue();
				tmpBullet.obj.SetParent(bulletArray.objArray);
				tmpBullet.obj.localScale = defaultScale;
				bulletArray._list.Add(tmpBullet);
            }
        }
        else
		{
			int value = _bulletPool.Count;
			for (int i = 0; i < value; i++)
			{
				tmpBullet = _bulletPool.Dequeue();
				tmpBullet.obj.SetParent(bulletArray.objArray);
				tmpBullet.obj.localScale = defaultScale;
				bulletArray._list.Add(tmpBullet);
			}

            // 先处理已有的
            value = bulletArray._list.Count;
			for (int i = value; i < count; i++)
			{
                // Bullets made here join _bulletPool only when RecoverBullets returns them.
                BulletData t_data = new BulletData();
                t_data.obj = GameObject.Instantiate(bulletTemplate).transform;
				t_data.obj.name = "Bullet";
				t_data.obj.SetParent(bulletArray.objArray);
				t_data.obj.localScale = defaultScale;
                t_data.sprite = t_data.obj.Find("Sprite").GetComponent<SpriteRenderer>();

                bulletArray._list.Add(t_data);
			}
		}
    }

    // revoerCount:>0 反排:从头开始
    // revoerCount:0 回收全部
	public void RecoverBullets(int revoerCount, ref List<BulletData> outList)
	{
		int value;
		// Example: with 7 bullets and revoerCount 3, the first 4 return to the pool and the last 3
		// stay. A revoerCount equal to or above Count returns nothing.
		if (revoerCount == 0)
		{
			value = outList.Count;
			for (int i = 0; i < value; i++)
			{
				outList[i].obj.SetParent(tfParent);
				outList[i].obj.localPosition = zeroPos;
				// Bullets return with their hidden flag and active state unchanged;
				// FireBulletArray resets both when they are reused.
				_bulletPool.Enqueue(outList[i]);
			}

			outList.Clear();
		}
        else if (revoerCount < outList.Count)
		{
			value = outList.Count - revoerCount;
			for (int i = 0; i < value; i++)
			{
				outList[i].obj.SetParent(tfParent);
				outList[i].obj.localPosition = zeroPos;
				_bulletPool.Enqueue(outList[i]);
			}
			outList.RemoveRange(0, value);
		}
	}

	void InitBulletArrayPool(int size)
	{
		if (_arrayPool.Count >= size)
		{
			return;
		}

		if (size > _arrayPool.Count)
		{
			for (int i = _arrayPool.Count; i < size; i++)
			{
				BulletArray data = new BulletArray();
				data.objArray = new GameObject().transform;
				data.objArray.name = "BulletArray" + i.ToString();
				data.objArray.SetParent(tfParent);
				data.objArray.localPosition = zeroPos;
				data._list = new List<BulletData>();

				_arrayPool.Enqueue(data);
			}
		}
	}

	/// <summary>
	/// Reuses one pooled row and resizes it to bulletCount. It shrinks through RecoverBullets,
	/// which keeps the last bullets, so a count of 0 returns them all. It grows through GetBullets.
	/// A new row is built only when the row pool is empty.
	/// </summary>
	public BulletArray GetBulletArray(int bulletCount)
	{
		if(_arrayPool.Count > 0)
		{
			BulletArray array = _arrayPool.Dequeue();
			if(array.nCount == bulletCount)
			{
				return array;
			}
			else if (array.nCount > bulletCount)
			{
				RecoverBullets(bulletCount, ref array._list);
				array.nCount = bulletCount;
				return array;
			}
			else
			{
				GetBullets(bulletCount, ref array);
				array.nCount = bulletCount;
				return array;
			}
		}

		// The new row's position is not set here; FireBulletArray sets it.
		BulletArray bullet = new BulletArray();
		bullet.objArray = new GameObject().transform;
		bullet.objArray.name = "BulletArray";
		bullet.objArray.SetParent(tfParent);
		bullet._list = new List<BulletData>();
		GetBullets(bulletCount, ref bullet);
		bullet.nCount = bulletCount;
        
        Debug.Log("新建 一排子弹" + bulletCount.ToString());
		return bullet;
	}

	/// <summary>
	/// The row keeps its bullets in _list and as children, so a later GetBulletArray with the same
	/// count returns it unchanged.
	/// </summary>
	public void RecoverArray(BulletArray array)
	{
		array.objArray.SetParent(tfParent);
		array.objArray.localPosition = zeroPos;
		_arrayPool.Enqueue(array);
	}

    void Start()
    {

    }

    public void SetFiring(bool bFlag)
    {
        bFiring = bFlag;

    }

    public void SetHelpFiring(bool bFlag)
    {
        bHelpFiring = bFlag;
    }

    /// <summary>
    /// A volley gets one extra bullet when its midArray slot holds a value no larger than
    /// extraBullet. Slots set to 99 qualify only when extraBullet is 99 or more.
    /// </summary>
    int GetBulletNum(int fireCount)
    {
        if (midArray[fireCount] <= extraBullet)
        {
            return bulletNumCount + 1;
        }
        else
        {
            return bulletNumCount;
        }
    }

    /// <summary>
    /// Trace for perSecondFireTimes 6 and extraBullet up to 2: slots 1..5 start at 99, and slots 3
    /// and 5 get 1 and 2. Then even slots 0, 2 and 4 are overwritten with 1, 2 and 3, giving [1,
    /// 99, 2, 1, 3, 2]. With extraBullet 1, volleys 0 and 3 of each cycle get the extra bullet;
    /// with 2, volleys 0, 2, 3 and 5 do.
    /// </summary>
    void MidArray()
    {
        midArray = new int[perSecondFireTimes];
        tmp_num = 1;


        for (int i = 1; i < perSecondFireTimes; i++)
        {
            midArray[i] = 99;
        }
        
        // For extraBullet 3, marks go at one third, two thirds and the last slot before the even
        // slots are overwritten. Above 3, only the even-slot numbering applies.
        if (extraBullet <= 2)
        {
            midArray[perSecondFireTimes / 2] = 1;
            midArray[perSecondFireTimes - 1] = 2;
        }
        else if (extraBullet == 3)
        {
            midArray[perSecondFireTimes / 3] = 1;
            midArray[perSecondFireTimes * 2 / 3] = 2;
            midArray[perSecondFireTimes - 1] = 3;
        }

        for (int i = 0; i < perSecondFireTimes; i += 2)
        {
            midArray[i] = tmp_num;
            tmp_num++;
        }
    }
    void BinarySearch(int[] arr, int low, int high, List<int> midList)
    {
        int mid = (low + high) / 2;

        if (low > high)
        {
            return;
        }

        arr[mid] = tmp_num;
        tmp_num++;
        arr[arr.Length - mid - 1] = tmp_num;
        tmp_num++;
    }

    bool bUpdatePos = false;
    List<BulletArray> _bulletToRemove = new List<BulletArray>();

    public void UpdatePerFrame()
    {
        moveWaitFrames++;
        bUpdatePos = false;
        if (moveWaitFrames >= 2)
        {
            moveWaitFrames = 0;
            bUpdatePos = true;
        }

        _bulletToRemove.Clear();

        {
            tmpCount = _bulletList.Count;

            // Rows are walked backwards and only collected here, so _bulletList is not modified
            // during the loop. The loop bound is read once, so reusing tmpCount inside the loop
            // does not change it.
            for (int i = tmpCount - 1; i >= 0; i--)
            {
                tmpArray = _bulletList[i];
                
                // 弹道没展开
                UpdateDistance(tmpArray);
                
                tmpPos = tmpArray.objArray.localPosition;
                tmpY = tmpPos.y;

                // On move frames the transform jumps 2 * moveSpeed; on the other frames the new y
                // only sets the end of the hit sweep. Example: with moveSpeed 20 at y 100, a still
                // frame sweeps 100 to 120, and the next frame sweeps 100 to 140 and moves the row.
                if (bUpdatePos)
                {
                    tmpPos.y = tmpY + moveSpeed * 2;
                    tmpArray.objArray.localPosition = tmpPos;
                }
                else
                {
                    tmpPos.y = tmpY + moveSpeed;
                }

                // Past 640 the row is above the grid, since row 0 is world y 640. It is pushed 50
                // further out and queued for recovery without hit tests.
                if (tmpPos.y > 640f)
                {
                    tmpPos.y += 50f;
                    tmpArray.objArray.localPosition = tmpPos;

                    _bulletToRemove.Add(tmpArray);
                }
                else
				{
					tmpList = tmpArray._list;
					// tmpCount counts the bullets visible at the start of this pass, including any
					// hit below. A row whose last bullets hit this frame is therefore removed on
					// the next frame.
					tmpCount = 0;
					for (int j = 0; j < tmpList.Count; j++)
					{
						tmpBullet = tmpList[j];

						if (tmpBullet.bHide)
						{
							continue;
						}

						tmpCount++;
						// The bullet's world x is the row's x plus its spread offset from
						// UpdateDistance. The sweep runs from the row's previous y to its new y.
						tmpX = tmpPos.x + tmpBullet.obj.localPosition.x;
						tmpTarget = collisionSys.GetCollisionTarget(tmpX, tmpY, tmpPos.y);

						if (tmpTarget != 0)
						{
							tmpData = virusSys.GetVirus(tmpTarget);

							// Bullets pass through targets whose IsUnHurt is true and stay
							// visible.
							if (!tmpData.IsUnHurt())
							{
								// 子弹： 碰撞及伤害计算
								// 1、隐藏子弹
								tmpList[j].obj.gameObject.SetActive(false);
								
								tmpBullet.bHide = true;

                                // Every second visible bullet asks virusSys for an impact point on
                                // the target. The others explode at the bullet's own x and the new
                                // y.
                                if (tmpCount%2 == 0)
                                {
                                    virusSys.GetCollisionPos(tmpTarget, tmpX, ref tmpBoomPos);
                                }
                                else
                                {
                                    tmpBoomPos.x = tmpX;
                                    tmpBoomPos.y = tmpPos.y;
                                }
								
								bulletBoomSys.PlayBoom(tmpBoomPos);
								virusSys.UpdateBlood(tmpData, tmpArray.power);

                                virusSys.BulletHitVirus(tmpData, tmpBullet.nType);


                                // Type 22 targets get avoidTime 0.2 and a speed of 1.3 times
                                // GetSpeedReal on every hit.
                                if (tmpData.nType == 22)
                                {
                                    tmpData.avoidTime = 0.2f;
                                    tmpData.curSpeed = tmpData.GetSpeedReal() * 1.3f;
                                }
							}
						}
					}

					if (tmpCount == 0)
					{
						_bulletToRemove.Add(tmpArray);
					}
				}
            }

            tmpCount = _bulletToRemove.Count;
			if (tmpCount > 0)
			{
				// Rows are removed here, after the loop, so the indices used in the backward walk
				// stayed valid.
				for (int i = 0; i < tmpCount; i++)
				{
					RecoverArray(_bulletToRemove[i]);
					_bulletList.Remove(_bulletToRemove[i]);
				}
				_bulletToRemove.Clear();
			}

			if (bFiring)
			{
				waitFrames++;
				// waitFrames counts frames since the last volley; with perFireFrames 10, a volley
				// leaves every 10th frame.
				if (waitFrames >= perFireFrames)
				{
					waitFrames = 0;

					// 使数量速度变更有个过度过程
                    tmpPos = Utils.Singleton<BattleManager>.getInstance().GetPlainPos();
					tmpPos.y += 30f;

					// During the ramp, only the deltaTime of firing frames is added. At 60 fps
					// pressTime grows by 1/60 per volley, and ceil(pressTime * 18) reaches 2 on
					// the fourth volley. When bulletNumCount drops, pressTime shrinks the same way
					// until the count falls back to it.
					if (bulletNumCur < bulletNumCount)
					{
						// 强制按下
						pressTime += Time.deltaTime;

						bulletNumCur = Mathf.Min(Mathf.CeilToInt(pressTime * 18), bulletNumCount);
                        tmpBulletNum = bulletNumCur;
                    }
					else if (bulletNumCur > bulletNumCount)
					{
						// 强制弹起
						pressTime -= Time.deltaTime;

                        bulletNumCur = Mathf.Max(bulletNumCount, Mathf.CeilToInt(pressTime * 18));

                        tmpBulletNum = bulletNumCur;
                    }
                    else
                    {
						// In steady state, fireTimes cycles through 0..perSecondFireTimes-1 to
						// pick a midArray slot.
						fireTimes = fireTimes < perSecondFireTimes ? fireTimes : 0;
                        tmpBulletNum = GetBulletNum(fireTimes);
                    }

					// 一般普攻
					FireBulletArray(tmpBulletNum, bulletType, bulletPower, tmpPos, tmpPos);

					// Only the main plane's volleys play the fire sound.
					UtilTools.PlaySoundEffect("Sounds/battle/fire");

					fireTimes++;
				}
			}

			// The help plane uses the same cadence and ramp with its own counters, but shares
			// bulletNumCount, bulletType and bulletPower.
			if (bHelpFiring)
			{
				helpWaitFrames++;
				if (helpWaitFrames >= perFireFrames)
				{
					helpWaitFrames = 0;

					// 使数量速度变更有个过度过程
                    tmpPos = Utils.Singleton<BattleManager>.getInstance().GetHelpPlainPos();
					tmpPos.y += 30f;

					if (helpBulletNumCur < bulletNumCount)
					{
						// 强制按下
						helpPressTime += Time.deltaTime;

						helpBulletNumCur = Mathf.Min(Mathf.CeilToInt(helpPressTime * 18), bulletNumCount);
						tmpBulletNum = helpBulletNumCur;
					}
					else if (helpBulletNumCur > bulletNumCount)
					{
						// 强制弹起
						helpPressTime -= Time.deltaTime;

                        helpBulletNumCur = Mathf.Max(bulletNumCount, Mathf.CeilToInt(helpPressTime * 18));

						tmpBulletNum = helpBulletNumCur;
					}
					else
					{
						helpFireTimes = helpFireTimes < perSecondFireTimes ? helpFireTimes : 0;
						tmpBulletNum = GetBulletNum(helpFireTimes);
					}

					FireBulletArray(tmpBulletNum, bulletType, bulletPower, tmpPos, tmpPos);

					helpFireTimes++;
				}
			}
		}
    }

    float _curBulletSpeed = 0.5f;
    /// <summary>
    /// Adding 1 to 0.5 gives 1.5, which is returned. The next call gives 2.5, which resets to 0.5,
    /// so results alternate between 1.5 and 0.5.
    /// </summary>
    float GetBulletOffset()
    {
        _curBulletSpeed++;

        if (_curBulletSpeed > 1.6f)
        {
            _curBulletSpeed = 0.5f;
        }

        return _curBulletSpeed;
    }

    /// <summary>
    /// Widens a row after it is fired: spacing grows by 200 per second until it passes 22, then is
    /// pinned at 22.001 so the check stops further layout. Bullets are centred on the row; for 3
    /// bullets at full spacing, x is -22, 0 and 22.
    /// </summary>
    void UpdateDistance(BulletArray array)
    {
		float tmpDis = array.distance;
		if (tmpDis <= 22f)
        {
            tmpDis += Time.deltaTime * 200f;

			if (tmpDis > 22f)
            {
				tmpDis = 22.001f;
            }
			array.distance = tmpDis;
            float x = (array.nCount - 1) * tmpDis / 2;
            for (int i = 0; i < array._list.Count; i++)
            {
                tmpPos = array._list[i].obj.localPosition;
                tmpPos.x = i * tmpDis - x;
                array._list[i].obj.localPosition = tmpPos;
            }
        }
    }

    /// <param name="num">子弹数量</param>
    /// <param name="nType">子弹类型</param>
    /// <param name="power">子弹攻击</param>
    /// <param name="bulletPos">发射点的世界坐标</param>
    /// <param name="planePos">发射子弹的飞机的世界坐标</param>
	public void FireBulletArray(int num, int nType, BigNumber power, Vector3 bulletPos, Vector3 planePos)
    {
		BulletArray arrayBullet = GetBulletArray(num);
		arrayBullet.distance = 0;
		if (arrayBullet.power == null)
		{
			arrayBullet.power = new BigNumber(power);
		}
		else
		{
			arrayBullet.power.SetValue(power);
		}

		arrayBullet.planePos = planePos;
		arrayBullet.end = false;
		arrayBullet.objArray.SetParent(tfBulletRoot);
		arrayBullet.objArray.localScale = new Vector3(1f, 1f, 1f);
		arrayBullet.objArray.localPosition = bulletPos;

		// Each bullet restarts at the row's origin, visible and unhidden. The sprite comes from
		// bulletSprites[nType - 1] and is swapped only when the type changes, so nType must be 1
		// to 8.
		for (int i = 0; i < arrayBullet._list.Count; i++)
		{
			arrayBullet._list[i].obj.localPosition = Vector3.zero;
			arrayBullet._list[i].bHide = false;
			arrayBullet._list[i].obj.gameObject.SetActive(true);
            if (arrayBullet._list[i].nType != nType)
            {
                arrayBullet._list[i].nType = nType;
                arrayBullet._list[i].sprite.sprite = bulletSprites[nType - 1];
            }
		}

		// When fired from UpdatePerFrame, the row is added after that frame's loop, so it is first
		// moved and tested on the next frame.
		_bulletList.Add(arrayBullet);
    }

    /// <summary>
    /// bulletTemplate is set before InitBulletPool instantiates it. Eight sprites named bullet1 to
    /// bullet8 are loaded, matching nType 1 to 8.
    /// </summary>
    public void Init(Transform root, Transform template, int poolSize, int poolArraySize, SpriteAtlas bulletAtlas, BulletCollisionDetection collisionSystem, VirusSys vSys, BulletBoomSys boomSys)
    {
        UtilTools.ResetSpriteRenderShader(template);
        bulletNumCur = 1;
        collisionSys = collisionSystem;
		virusSys = vSys;
		bulletBoomSys = boomSys;
        tfBulletRoot = root;
        bulletTemplate = template.gameObject;
        
        var spriteRender = bulletTemplate.GetComponentInChildren<SpriteRenderer>();
        if(spriteRender)
        {
            spriteRender.sortingOrder = BattleManager._sortingOrderBullet;
        }

        bulletSprites.Clear();
		for (int i = 1; i <= 8; i++)
		{
			bulletSprites.Add(bulletAtlas.GetSprite("bullet" + i.ToString()));
		}

        InitBulletPool(poolSize);
		InitBulletArrayPool(poolArraySize);
    }

	BigNumber bulletPower = new BigNumber("1");
    /// <summary>
    /// Stores the reference it is given; each fired row takes its own value from it.
    /// </summary>
    public void SetBulletPower(BigNumber power)
    {
		bulletPower = power;
    }

    public BigNumber GetBulletPower()
    {
        return bulletPower;
    }

    // 调子弹间隔
    int perFireFrames = 10;

    /// <summary>
    /// speed is the number of frames between volleys. perSecondFireTimes = ceil(60 / speed), so 10
    /// gives 6 and 7 gives 9, and midArray is rebuilt for that length.
    /// </summary>
    public void SetFireSpeed(int speed, float move, int bulletNum, int extraBulletNum)
    {
        perFireFrames = speed;
        moveSpeed = move;
        bulletNumCount = bulletNum;
        extraBullet = extraBulletNum;
		perSecondFireTimes = Mathf.CeilToInt(60f / speed);

		MidArray();
    }

    /// <summary>
    /// Changing the count while firing starts the ramp in UpdatePerFrame instead of jumping to the
    /// new count.
    /// </summary>
    public void SetBulletCount(int count)
    {
		bulletNumCount = count;
    }

    public int GetBulletCount()
    {
        return bulletNumCount;
    }

    public void SetBulletType(int bulletTp)
    {
		bulletType = bulletTp;
    }

    public int GetBulletType()
    {
        return bulletType;
    }

    /// <summary>
    /// Rows return to the pool with their bullets. bulletTemplate and tfBulletRoot are dropped, so
    /// Init has to run again before the next volley.
    /// </summary>
    public void Clear()
    {
        pressTime = 0;
		tmpCount = _bulletList.Count;
		for (int i = 0; i < tmpCount; i++)
		{
			RecoverArray(_bulletList[i]);
		}

		_bulletList.Clear();

		bulletTemplate = null;
		tfBulletRoot = null;

        tmpBullet = null;
		tmpArray = null;
		tmpList = null;
    }


}
