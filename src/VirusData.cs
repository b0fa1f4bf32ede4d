/*
 * Holds the state of one virus in a battle: its scene transforms, BigNumber blood values, movement
 * and scale multipliers, state and the behaviour components found on its object. The owner sets
 * obj, then calls InitBloodText to cache child transforms and sprite renderers, and InitMono to
 * pick components by nType and move link objects under the virus root. Later calls such as
 * UpdateColor, SetAlpha and ShowBoomCircle rely on those cached references. Colour comes from
 * comparing blood with the shared huoliRate list. Healing, sucking and reporting go through
 * BattleManager's virusSys, and Destroy removes both the object and the link objects that were
 * moved out of it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Exposed through SLua so that Lua scripts can create and call this class.
/// </summary>
[SLua.CustomLuaClass]
public class VirusData
{
    /// <summary>
    /// Base radius at scale 1: GetCurRadius multiplies it by curScale, so a curScale of 2 gives
    /// 1.4.
    /// </summary>
    public static float CommonRadius = 0.7f;

    /// <summary>
    /// Shared by all viruses. GetColor returns an index into this list, and UpdateColor uses that
    /// same index on virusColor, so virusColor needs at least as many entries.
    /// </summary>
    public static List<BigNumber> huoliRate = new List<BigNumber>();
    public static List<Color> virusColor = new List<Color>();
    public Transform obj;
    public Transform bindTarget;
    public BloodText bloodText;

    public int id;
    public int nType;
    public int nGroupID;
    public bool nNeedDeadBoom = true;
    public bool noBlood;
    public bool bTransforMonster;
    /// <summary>
    /// Reference total for blood. AddBlood and CanSucke stop once blood reaches it, percent heals
    /// are computed from it, and UpdateDianShiChengJinPercent measures against it.
    /// </summary>
    public BigNumber bloodHole;
    public BigNumber bloodDianShiChengJin;
    public BigNumber blood;
    /// <summary>
    /// Cached whole percent that is recomputed only while bDianShiChengJinDirty is set.
    /// </summary>
    public int iDianShiChengJinPercent;
    public bool bDianShiChengJinDirty;
    public float fDianShiChengJinTime;
    public bool bAutoColor = true;
    public bool bCanDianShiChengJin = true;
    public int level;
    public int gold;
    public float scale;
    public float curScale;
    public VirusState state;
    public Vector3 birthPos;
    public bool bPushing;
    public float pushValue;
    public bool bDoNotMove;
    /// <summary>
    /// -1 means no colour has been chosen yet: GetColor then does a full scan, and SetAlpha falls
    /// back to white.
    /// </summary>
    public int colorIndex = -1;
    public float curBodyScale = 1.0f;
    public float changeBodyScaleSpeed = 0.03f;
    public float changeScaleSpeed = 5.0f;

    public float moveSpeed = 1.0f;
    public float curSpeed = 1.0f;
    public float changeSpeed = 0.055f;
    public float aliveTime;
    public float avoidTime;
    public float hitTime;
    public float tmpTime;

    public int HitArrayID = -1;

    private bool unHurt;
    private Vector2 moveDir;
    public FaSheBingDuMono mono1;
    public RotationMono mono2;
    public AddBloodEffectMono mono3;
    public SuckBloodLinkMono mono4;
    public SlowDownLinkMono mono5;
    public CureBloodLinkMono cureMono1;
    public CureBloodLinkMono cureMono2;
    public CureBloodLinkMono cureMono3;
    public SkillBulletData hitBullet;
    private SpriteRenderer[] bodySpriteList;
    private SpriteRenderer circleSprite;
    public int skillID = 0;
    public int skillCondition = 0;
    public float skillCD;
    public int parentMonster;
    /// <summary>
    /// Multiplies moveSpeed in GetSpeedReal. AddSpeedRate clamps it at zero, but SetSpeedRate
    /// stores any value it is given.
    /// </summary>
    private float speedRate = 1.0f;
    private float scaleRate = 1.0f;
    private Transform tfModel;
    private Transform tfBody;
    private Transform tfCircle;
    public float traceDistance;
    public float traceAngleSpeed;
    public float traceStopTime;
    public float boomTime;
    public bool bSendKillMsg;
    public Vector3 shakeCenter;
    public Vector3 shakeOffset;
    /// <summary>
    /// Stays null until InitBloodText runs; ShowBoomCircle needs it.
    /// </summary>
    private Transform tfCenter = null;

    public float cureSkillWait;
    public float cureMaxDistance;
    public float cureMaxTime;
    public float cureInterval;
    public int curePercent;
    public float cureSkillCD = 0.3f;

    public float slowDownMaxDis;

    public float slowDownValue;

    /// <summary>
    /// Reused buffer for ShakePos; Vector3 is a struct, so callers receive their own copy.
    /// </summary>
    private Vector3 tmpPos = Vector3.zero;
    private Color tmpColor;
    private int tmpCount;
    private int cureTarget1;
    private int cureTarget2;
    private int cureTarget3;
    /// <summary>
    /// The BloodText exists from construction, but its renderers stay unset until InitBloodText
    /// fills them.
    /// </summary>
    public VirusData()
    {
        bloodText = new BloodText();
    }

    public void SetMonoRotateSpeed(float rotate)
    {
        // Rates above 1.1 are amplified before they reach the rotating components: 2.0 becomes
        // 3.0, while 1.0 passes through unchanged.
        rotate = (rotate <= 1.1f) ? (rotate) : (rotate * 1.5f);
        
        if (mono1 != null)
            mono1.SetSpeedRate(rotate);

        if (mono2 != null)
            mono2.SetSpeedRate(rotate);
    }

    public void AddSpeedRate(float offset)
    {
        // Offsets accumulate and the result is clamped at zero: a rate of 0.3 plus an offset of
        // -0.5 gives 0, which also sets the rotation rate to 0.
        speedRate += offset;
        if (speedRate < 0.0f)
            speedRate = 0.0f;

        SetMonoRotateSpeed(speedRate);
    }

    public void SetSpeedRate(float value)
    {
        speedRate = value;
        SetMonoRotateSpeed(speedRate);
    }

    public float GetSpeedRate()
    {
        return speedRate;
    }

    public float GetSpeedReal()
    {
        // Effective speed, for example a rate of 0.5 times a moveSpeed of 2 gives 1.
        return speedRate * moveSpeed;
    }

    public void SetModelScale(float scale)
    {
        if (obj != null)
        {
            // Scales the whole root object, while SetModelBodyScale scales only the Model child,
            // which has no effect until InitBloodText has cached it.
            obj.localScale = Vector3.one * scale;
        }
    }

    public void SetModelBodyScale(float scale)
    {
        if (tfModel != null)
        {
            tfModel.localScale = Vector3.one * scale;
        }
    }

    public void AddScaleRate(float offset)
    {
        scaleRate += offset;
        if (scaleRate < 0.0f)
            scaleRate = 0.0f;
    }

    public void SetUnHurt(bool bFlag)
    {
        unHurt = bFlag;
        if (obj != null)
        {
            // The path is relative to obj; if that child is missing, only the flag changes.
            Transform tfUnHurt = obj.Find("Body/Back2");
            if (tfUnHurt != null)
                tfUnHurt.gameObject.SetActive(bFlag);
        }
    }

    public bool IsUnHurt()
    {
        return unHurt;
    }

    /// <summary>
    /// Stops movement, gives a boomTime of 2 and records the current local position as the shake
    /// centre. Booming counts as dead in IsDead, so AddBlood ignores the virus from this point on.
    /// </summary>
    public void ShakeAndBoom()
    {
        curSpeed = 0;
        moveSpeed = 0;
        boomTime = 2;
        shakeCenter = obj.localPosition;
        state = VirusState.Booming;
    }

    public Vector3 ShakePos()
    {
        // Successive calls alternate sides. A pending offset is mirrored to centre minus offset
        // and then cleared, otherwise a new offset is drawn and added. With centre (0,0), an angle
        // of 0 and a length of 5, the calls return (5,0) and then (-5,0). Only x is tested, so an
        // offset pointing almost straight up is not mirrored, and the next call draws a fresh one
        // instead.
        if (Mathf.Abs(shakeOffset.x) > 0.01f)
        {
            tmpPos.x = shakeCenter.x - shakeOffset.x;
            tmpPos.y = shakeCenter.y - shakeOffset.y;
            shakeOffset.x = 0;
            shakeOffset.y = 0;
        }
        else
        {
            float angle = UnityEngine.Random.Range(0.0f, 3.1415f);
            // The integer Range excludes its upper bound, so the length is 5 or 6.
            int tmpLen = UnityEngine.Random.Range(5, 7);
            shakeOffset.x = Mathf.Cos(angle) * tmpLen;
            shakeOffset.y = Mathf.Sin(angle) * tmpLen;
            tmpPos.x = shakeCenter.x + shakeOffset.x;
            tmpPos.y = shakeCenter.y + shakeOffset.y;
        }
        return tmpPos;
    }

    public void ShowBoomCircle()
    {
        // Needs InitBloodText to have run first, since tfBody, tfCenter and circleSprite are all
        // used without null checks.
        tfBody.gameObject.SetActive(false);
        tfCenter.gameObject.SetActive(false);
        circleSprite.color = Color.red;
    }

    public void SetBoomCircleAlpha(float a)
    {
        // SpriteRenderer.color returns a copy, so the colour is read, changed in tmpColor and
        // written back; only alpha changes.
        tmpColor = circleSprite.color;
        tmpColor.a = a;
        circleSprite.color = tmpColor;
    }

    public void SetScaleRate(float value)
    {
        scaleRate = value;
    }

    public float GetScaleRate()
    {
        return scaleRate;
    }

    public float GetScaleReal()
    {
        return scaleRate * scale;
    }

    public float GetCurRadius()
    {
        return curScale * CommonRadius;
    }

    public void SetMoveDir(Vector3 dir)
    {
        // moveDir is a Vector2, so the z of dir is dropped, and GetMoveDir returns the vector with
        // z set to 0.
        moveDir = dir;
        if (mono1 != null)
        {
            mono1.SetRotation(dir);
        }
    }

    public Vector3 GetMoveDir()
    {
        return moveDir;
    }

    public void InitBloodText()
    {
        // Model/Center and its six digit children are required, because GetComponent is called
        // straight on each Find result. Body and Circle are optional and are null-checked.
        tfCenter = obj.Find("Model/Center");
        bloodText.number = tfCenter;
        bloodText.hundreds = tfCenter.Find("Num1").GetComponent<SpriteRenderer>();
        bloodText.tens = tfCenter.Find("Num2").GetComponent<SpriteRenderer>();
        bloodText.ones = tfCenter.Find("Num3").GetComponent<SpriteRenderer>();
        bloodText.dot = tfCenter.Find("Point").GetComponent<SpriteRenderer>();
        bloodText.Decimal = tfCenter.Find("Num4").GetComponent<SpriteRenderer>();
        bloodText.unit = tfCenter.Find("Unit").GetComponent<SpriteRenderer>();
        tfModel = obj.Find("Model");
        tfBody = obj.Find("Model/Body");

        if (tfBody != null)
        {
            // Passing true also collects renderers on inactive children, so they get coloured too.
            bodySpriteList = tfBody.GetComponentsInChildren<SpriteRenderer>(true);
        }

        tfCircle = obj.Find("Model/Circle");
        if (tfCircle != null)
        {
            circleSprite = tfCircle.GetComponent<SpriteRenderer>();
        }
    }

    public void SetState(int iState)
    {
        // The int is cast without a range check, so any value becomes a VirusState.
        state = (VirusState)iState;
    }


    public bool IsDead()
    {
        bool result = false;
        if (state == VirusState.InDeath || state == VirusState.Booming)
        {
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Repaints only when the computed index differs from colorIndex, which keeps per-frame calls
    /// cheap. The new colour goes to the body sprites, the circle and any cure links.
    /// </summary>
    public void UpdateColor()
    {
        if (noBlood)
        {
            return;
        }

        if (!bAutoColor)
            return;

        int newColorIndex = GetColor();
        if (newColorIndex == colorIndex)
            return;

        colorIndex = newColorIndex;
        if (obj != null)
        {
            if (bodySpriteList != null)
            {
                for (int i = 0; i < bodySpriteList.Length; i++)
                {
                    bodySpriteList[i].color = virusColor[colorIndex];
                }
            }
            if (circleSprite != null)
                circleSprite.color = virusColor[colorIndex];

            if (cureMono1 != null)
                cureMono1.SetColor(virusColor[colorIndex]);

            if (cureMono2 != null)
                cureMono2.SetColor(virusColor[colorIndex]);

            if (cureMono3 != null)
                cureMono3.SetColor(virusColor[colorIndex]);
        }
    }

    public void SetAlpha(float a)
    {
        if (obj != null)
        {
            // The base colour is the current virus colour, or white before any colour has been
            // chosen. The blood digits are set separately to white with the same alpha.
            if (colorIndex == -1)
                tmpColor = Color.white;
            else
                tmpColor = virusColor[colorIndex];

            tmpColor.a = a;
            if (bodySpriteList != null)
            {
                for (int i = 0; i < bodySpriteList.Length; i++)
                {
                    bodySpriteList[i].color = tmpColor;
                }
            }

            if (circleSprite != null)
                circleSprite.color = tmpColor;

            // Only hundreds is checked, because InitBloodText assigns all six digit renderers
            // together.
            if (bloodText != null && bloodText.hundreds != null)
            {
                tmpColor = Color.white;
                tmpColor.a = a;
                bloodText.hundreds.color = tmpColor;
                bloodText.tens.color = tmpColor;
                bloodText.ones.color = tmpColor;
                bloodText.dot.color = tmpColor;
                bloodText.Decimal.color = tmpColor;
                bloodText.unit.color = tmpColor;
            }
        }
    }

    /// <summary>
    /// With no current index, it returns the first entry whose threshold is at or above blood,
    /// otherwise the last index. With a current index, it searches from there: downward if blood is
    /// at or below that threshold, upward otherwise. With thresholds [10,20,30], a colorIndex of 2
    /// and blood of 15, the downward walk finds 15 &gt; 10 at i=0 and returns 1. Blood of 25 at
    /// index 0 walks up, fails at 20 and returns 2.
    /// </summary>
    private int GetColor()
    {
        tmpCount = huoliRate.Count;
        if (colorIndex <= -1)
        {
            for (int i = 0; i < tmpCount; i++)
            {
                if (blood.Compare(huoliRate[i]) <= 0)
                    return i;
            }

            return tmpCount - 1;
        }
        else
        {
            // Pulls a colorIndex that lies beyond the shared list back to its last entry before
            // indexing.
            if (colorIndex >= tmpCount)
                colorIndex = tmpCount - 1;

            if (blood.Compare(huoliRate[colorIndex]) <= 0)
            {
                for (int i = colorIndex - 1; i >= 0; i--)
                {
                    if (blood.Compare(huoliRate[i]) > 0)
                    {
                        return i + 1;
                    }
                }

                return 0;
            }
            else
            {
                for (int i = colorIndex + 1; i < tmpCount - 1; i++) //最后一个不管血量多少都是一样的颜色
                {
                    if (blood.Compare(huoliRate[i]) <= 0)
                        return i;
                }

                return tmpCount - 1;
            }
        }
    }

    public delegate void DoActionCallback(int id, int eventID);
    /// <summary>
    /// Dispatches by nType. CanDie_HaveBoom goes to mono1, type 16 goes to mono2 with the values
    /// 2.0 and 0.3, and any other type does nothing.
    /// </summary>
    public void DoSummoningAction(DoActionCallback callback)
    {
        if (nType == (int)VirusType.VirusType_CanDie_HaveBoom)
        {
            //啃咬
            if (mono1 != null)
                mono1.DoSkillAction(id, callback);
        }
        else if (nType == 16)
        {
            //收割
            if (mono2 != null)
                mono2.DoSkillAction(id, 2.0f, 0.3f, callback);
        }

    }

    /// <summary>
    /// Recomputes only when the value is dirty and allowed. The float returned by Des is clamped to
    /// 0..1 and floored to a whole percent, so 0.257 gives 25 and 1.4 gives 100. The cached value
    /// is reported to virusSys on every call, even when nothing was recomputed.
    /// </summary>
    public int UpdateDianShiChengJinPercent()
    {
        if (bDianShiChengJinDirty && bCanDianShiChengJin)
        {
            bDianShiChengJinDirty = false;
            float curPercent = bloodDianShiChengJin.Des(bloodHole);
            curPercent = Mathf.Clamp01(curPercent);
            iDianShiChengJinPercent = Mathf.FloorToInt(curPercent * 100);
        }

        Utils.Singleton<BattleManager>.getInstance().virusSys.RecordDianShiChengJin(id, iDianShiChengJinPercent);

        return iDianShiChengJinPercent;
    }

    /// <summary>
    /// Heals only a living virus whose blood is below bloodHole. The amount comes from bloodHole,
    /// scaled through Mut and Des by percent and 100; for a percent of 1 the Mut step is skipped.
    /// Only the starting value is compared, so one call can carry blood past bloodHole. Returns
    /// true when blood was added, and stops the effect when the virus is already full.
    /// </summary>
    public bool AddBlood(int percent, float time)
    {
        bool result = false;
        if (!IsDead())
        {
            if (blood.Compare(bloodHole) == -1)
            {
                if (percent == 1)//1% hack
                {
                    BigNumber tmpBlood = new BigNumber(bloodHole);
                    tmpBlood.Des(BigNumber.New("100"), false);
                    blood.Add(tmpBlood);
                    bloodText.ShowBlood(blood);
                    Utils.Singleton<BattleManager>.getInstance().virusSys.AddTotalBlood(tmpBlood);
                }
                else
                {
                    BigNumber tmpBlood = new BigNumber(bloodHole);
                    tmpBlood.Mut(BigNumber.New(percent.ToString()));
                    tmpBlood.Des(BigNumber.New("100"), false);
                    blood.Add(tmpBlood);
                    bloodText.ShowBlood(blood);
                    Utils.Singleton<BattleManager>.getInstance().virusSys.AddTotalBlood(tmpBlood);
                }

                if (mono3 != null)
                {
                    mono3.Play(time);
                }

                result = true;
            }
            else
            {
                if (mono3 != null)
                {
                    mono3.Stop();
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Adds without checking alive or full and without updating virusSys totals. The effect plays
    /// only for a time above 0.1.
    /// </summary>
    public void AddBloodBigNumber(BigNumber addValue, float time)
    {
        blood.Add(addValue);
        bloodText.ShowBlood(blood);
        if (mono3 != null && time > 0.1f)
        {
            mono3.Play(time);
        }
    }

    /// <summary>
    /// False while mono4 is already sucking or once blood has reached bloodHole.
    /// </summary>
    public bool CanSucke()
    {
        bool result = true;
        if (mono4 != null && mono4.IsSucking())
        {
            result = false;
        }
        else if (blood.Compare(bloodHole) != -1)
        {
            result = false;
        }

        return result;
    }

    public void SuckeBlood(float maxDistance, float maxTime, float interval, int percent)
    {
        if (!CanSucke())
        {
            return;
        }

        if (mono4 != null)
        {
            // Searches for the nearest BloodBag-type virus within maxDistance; nothing starts if
            // none is found or mono4 is absent.
            VirusData tmpTarget = Utils.Singleton<BattleManager>.getInstance().virusSys.GetNearestVirus(obj.localPosition, maxDistance, -9999, false,
                (int)VirusType.VirusType_BloodBag, 0, 0, 0);
            if (tmpTarget != null)
            {
                mono4.StartSuck(this, tmpTarget, maxDistance, maxTime, interval, percent);
            }
        }
    }
    
    /// <summary>
    /// True if any of the three cure links exists and is idle.
    /// </summary>
    public bool CanCure()
    {
        if (cureMono1 != null && !cureMono1.IsCuring())
            return true;
        if (cureMono2 != null && !cureMono2.IsCuring())
            return true;
        if (cureMono3 != null && !cureMono3.IsCuring())
            return true;

        return false;
    }

    /// <summary>
    /// Uses the first idle link in the order 1, 2, 3, passing its own id and the other two links'
    /// targetID values into the search. Returns true only when a target was found and the cure
    /// started.
    /// </summary>
    public bool CureBlood()
    {
        if (!CanCure())
            return false;

        if (cureMono1 != null && !cureMono1.IsCuring())
        {
            VirusData tmpTarget = Utils.Singleton<BattleManager>.getInstance().virusSys.GetNearestVirus(obj.localPosition, cureMaxDistance, -9999, true,
                (int)VirusType.VirusType_Blood, id, cureMono2.targetID, cureMono3.targetID);
            if (tmpTarget != null)
            {
                cureMono1.StartCure(this, tmpTarget, cureMaxDistance, cureMaxTime, cureInterval, curePercent);
            }
            return tmpTarget != null;
        }
        else if (cureMono2 != null && !cureMono2.IsCuring())
        {
            VirusData tmpTarget = Utils.Singleton<BattleManager>.getInstance().virusSys.GetNearestVirus(obj.localPosition, cureMaxDistance, -9999, true,
               (int)VirusType.VirusType_Blood, id, cureMono1.targetID, cureMono3.targetID);
            if (tmpTarget != null)
            {
                cureMono2.StartCure(this, tmpTarget, cureMaxDistance, cureMaxTime, cureInterval, curePercent);
            }
            return tmpTarget != null;
        }
        else if (cureMono3 != null && !cureMono3.IsCuring())
        {
            VirusData tmpTarget = Utils.Singleton<BattleManager>.getInstance().virusSys.GetNearestVirus(obj.localPosition, cureMaxDistance, -9999, true,
                (int)VirusType.VirusType_Blood, id, cureMono1.targetID, cureMono2.targetID);
            if (tmpTarget != null)
            {
                cureMono3.StartCure(this, tmpTarget, cureMaxDistance, cureMaxTime, cureInterval, curePercent);
            }
            return tmpTarget != null;
        }


        return false;
    }

    public void StopCircleAction()
    {
        // Unity's implicit bool test also treats a destroyed Transform as false. Disabling the
        // Animator and resetting the scale leaves the circle at its rest size.
        if (tfCircle)
        {
            Animator tmpAnimator = tfCircle.GetComponent<Animator>();
            if (tmpAnimator)
            {
                tmpAnimator.enabled = false;
            }
            tfCircle.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// nType decides which components are taken. CanDie_HaveBoom gets mono1 and every other type
    /// gets mono2, while mono3 is looked up for all types. Link objects are moved under tfVirusRoot
    /// at scale 60, so they no longer go away with obj; this is why Destroy removes them
    /// separately. For CantTouch, slowDownMaxDis and slowDownValue must be set before this call,
    /// because StartAI reads them here.
    /// </summary>
    public void InitMono(Transform tfVirusRoot, Transform tfPlain)
    {
        if (nType == (int)VirusType.VirusType_CanDie_HaveBoom)
        {
            mono1 = obj.GetComponentInChildren<FaSheBingDuMono>();
        }
        else
        {
            mono2 = obj.GetComponentInChildren<RotationMono>();
        }
        mono3 = obj.GetComponentInChildren<AddBloodEffectMono>();

        if (nType == (int)VirusType.VirusType_Blood)
        {
            // LinkRotate1 to LinkRotate3 must all exist, since GetComponent is called directly on
            // each Find result.
            cureMono1 = obj.Find("LinkRotate1").GetComponent<CureBloodLinkMono>();
            cureMono2 = obj.Find("LinkRotate2").GetComponent<CureBloodLinkMono>();
            cureMono3 = obj.Find("LinkRotate3").GetComponent<CureBloodLinkMono>();

            if (cureMono1 != null)
            {
                cureMono1.transform.SetParent(tfVirusRoot);
                cureMono1.transform.localScale = Vector3.one * 60;
            }

            if (cureMono2 != null)
            {
                cureMono2.transform.SetParent(tfVirusRoot);
                cureMono2.transform.localScale = Vector3.one * 60;
            }

            if (cureMono3 != null)
            {
                cureMono3.transform.SetParent(tfVirusRoot);
                cureMono3.transform.localScale = Vector3.one * 60;
            }
        }
        else if (nType == (int)VirusType.VirusType_CantTouch)
        {
            mono5 = obj.GetComponentInChildren<SlowDownLinkMono>();
            if (mono5 != null)
            {
                mono5.transform.SetParent(tfVirusRoot);
                mono5.transform.localScale = Vector3.one * 60;
                mono5.StartAI(this, tfPlain, slowDownMaxDis, 10.0f, slowDownValue);
            }
        }
        else if (nType == (int)VirusType.VirusType_BloodBag)
        {
            mono3 = obj.GetComponentInChildren<AddBloodEffectMono>();
            mono4 = obj.GetComponentInChildren<SuckBloodLinkMono>();

            if (mono4 != null)
            {
                mono4.transform.SetParent(tfVirusRoot);
                mono4.transform.localScale = Vector3.one * 60;
            }
        }
    }

    /// <summary>
    /// Components still under obj are removed along with it. The link objects that InitMono moved
    /// under the virus root must be destroyed one by one.
    /// </summary>
    public void Destroy()
    {
        if (obj == null)
            return;

        GameObject.Destroy(obj.gameObject);

        if (mono4 != null && mono4.gameObject != null)
        {
            GameObject.Destroy(mono4.gameObject);
        }

        if (mono5 != null && mono5.gameObject != null)
        {
            GameObject.Destroy(mono5.gameObject);
        }

        if (cureMono1 != null && cureMono1.gameObject != null)
        {
            GameObject.Destroy(cureMono1.gameObject);
        }

        if (cureMono2 != null && cureMono2.gameObject != null)
        {
            GameObject.Destroy(cureMono2.gameObject);
        }

        if (cureMono3 != null && cureMono3.gameObject != null)
        {
            GameObject.Destroy(cureMono3.gameObject);
        }
    }
}
