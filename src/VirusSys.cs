/*
 * Runs the per-frame simulation of the battle's virus units and answers target queries about them.
 * CreateVirus queues a unit and loads its prefab template asynchronously. Once the template is
 * cached, UpdatePerFrame instantiates at most one queued unit per frame and routes it into the
 * moving set, a summoning wait set or a blink-then-show set. Each frame it eases scale and speed,
 * bounces moving units off the edges, applies pushes, tracing and plain contact, and steps booming
 * units through a timed explosion; removals wait in queues drained one entry per frame.
 * UpdateBlood applies damage and keeps a running remaining total, while the Get and Collision
 * methods scan the moving set to pick targets.
 */
using System.Collections.Generic;
using SLua;
using Scene;
using UnityEngine;
using UI.Controller;
using Utils;

[CustomLuaClass]
public class VirusSys
{
    /// <summary>
    /// Parent for instantiated units; set by Init and dropped by Clear.
    /// </summary>
    private Transform tfVirusRoot;
    /// <summary>
    /// Holds one parked copy of each loaded prefab. Init creates it only once and Clear leaves it
    /// alone, so templates in _dicVirusTemplate stay usable across battles.
    /// </summary>
    private Transform tfVirusTemplateRoot;
    /// <summary>
    /// Loaded template per unit type; filled by the load callback in CreateVirus and read by
    /// CreateVirusImmediately.
    /// </summary>
    private Dictionary<int, GameObject> _dicVirusTemplate = new Dictionary<int, GameObject>();
    /// <summary>
    /// Units returned by CreateVirus whose objects are not instantiated yet, keyed by id.
    /// </summary>
    private Dictionary<int, VirusData> _waittingList = new Dictionary<int, VirusData>();
    /// <summary>
    /// Instantiated units with a nonzero parentMonster, held out of the frame loop until
    /// ToShowSummoningVirus moves them into _dicVirus.
    /// </summary>
    private Dictionary<int, VirusData> _waittingSummoning = new Dictionary<int, VirusData>();
    /// <summary>
    /// Instantiated units with a positive nGroupID; they blink together and ToShowAllBlinkVirus
    /// moves them all into _dicVirus.
    /// </summary>
    private Dictionary<int, VirusData> _waittingToShow = new Dictionary<int, VirusData>();
    /// <summary>
    /// Units driven by UpdatePerFrame and scanned by every query; each route into it sets the
    /// Moving state first.
    /// </summary>
    private Dictionary<int, VirusData> _dicVirus = new Dictionary<int, VirusData>();
    /// <summary>
    /// Subset of _dicVirus holding type 20 units; CollisionVirus turns other units away from them.
    /// </summary>
    private Dictionary<int, VirusData> _dicCollisionVirus = new Dictionary<int, VirusData>();
    /// <summary>
    /// Ids waiting for KillVirusImmediately. UpdatePerFrame drains one per frame, so a unit killed
    /// inside the frame loop is not removed from _dicVirus while that dictionary is being
    /// enumerated.
    /// </summary>
    private List<int> _virusToRemove = new List<int>();
    /// <summary>
    /// Ids queued by KillAllVirusLocal for KillVirusLocal, also drained one per frame.
    /// </summary>
    private List<int> _virusToRemoveLocal = new List<int>();
    /// <summary>
    /// Shared scratch state reused by several methods to avoid allocating per call; a value held
    /// here is only valid until the next method writes it.
    /// </summary>
    private Dictionary<int, VirusData>.Enumerator en;
    private Dictionary<int, VirusData>.Enumerator enBlink;
    private VirusData tmpData;
    private Transform tfPlain;
    private Vector3 tmpPos;
    private Vector3 curDir;
    private float tmpX;
    private float tmpY;
    /// <summary>
    /// Formatted with the unit type to get the prefab path, so type 3 loads
    /// UI/Battle/Virus/Virus3.prefab.
    /// </summary>
    private string templatePath = "UI/Battle/Virus/Virus{0}.prefab";
    /// <summary>
    /// Sign for the new vertical component after a side bounce: -1 when the old vertical component
    /// was near zero, otherwise the sign of the old one.
    /// </summary>
    private float tmpUpDown = -1f;
    /// <summary>
    /// When true, units bounce off the bottom edge. When false, a unit that has fully left the
    /// bottom moves to the mirrored height above centre. Clear resets it to false.
    /// </summary>
    public bool bottomRebound;
    /// <summary>
    /// Global multiplier on every unit's target speed; SetSpeedRate and AddSpeedRate also feed it
    /// into each unit's rotate speed.
    /// </summary>
    private float speedRate = 1f;
    /// <summary>
    /// Global multiplier on the target scale of units that are not booming.
    /// </summary>
    private float scaleRate = 1f;
    private float tmpRadius;
    private float tmpValueF;
    /// <summary>
    /// While zero, touching the plain ends the frame with Battle:PlainDead; any other value skips
    /// that check.
    /// </summary>
    private int undeadState;
    private Vector3 tmpDir = Vector3.zero;
    /// <summary>
    /// Battle health total and the remaining part of it; GetLastBloodPercent relates the two.
    /// </summary>
    private BigNumber _totalBlood = new BigNumber("0");
    private BigNumber _lastBlood = new BigNumber("0");
    private BigNumber bigValue2 = new BigNumber("2");
    private int tmpStepType;
    private bool bTop;
    /// <summary>
    /// Half the visible height in UI units; Init replaces this default with half the camera height.
    /// </summary>
    public float screenHalf = 568f;
    /// <summary>
    /// Set once a unit's percent refresh has run this frame, so at most one refresh happens per
    /// UpdatePerFrame.
    /// </summary>
    private bool tmpUpdated;
    /// <summary>
    /// Seconds a unit's tracked damage must stay dirty before its percent is refreshed.
    /// </summary>
    public float dianShiChengJinUpdateTime = 0.2f;
    private int tmpPercent;

    /// <summary>
    /// Blink state shared by all units in _waittingToShow: current alpha, signed change per second,
    /// and how many more turns at 0 or 1 remain.
    /// </summary>
    private bool _bBlinking = false;
    private float _blinkSpeed = 0f;
    private int _blinkCount = 0;
    private float _curBlinkAlpha = 0f;
    /// <summary>
    /// Counted down by BulletHitVirus and reset to 0.2 seconds once it reaches zero.
    /// </summary>
    private float _hitSoundTime = 0f;

    private SkillBulletSys skillBulletSys;
    private BulletCollisionDetection collisionSys;
    private BulletBoomSys bulletBoomSys;
    /// <summary>
    /// Switches damage tracking in DianShiChengJinCount and RecordDianShiChengJin on or off.
    /// </summary>
    private bool bDianShiChengJin = false;
    /// <summary>
    /// Last percent recorded per unit id; GetDianShiChengJinCount sums these.
    /// </summary>
    private Dictionary<int, int> _dicDianShiChengJinCount = new Dictionary<int, int>();
    /// <summary>
    /// Result list returned by RectCollision and CircularCollision. Each call clears it, so a
    /// caller must copy it before calling either method again.
    /// </summary>
    private List<int> _tmpTargetList = new List<int>();


    /// <summary>
    /// Moves curValue one stepValue toward targetValue without overshooting, and reports the move
    /// in stepType. The type is 0 when already within 0.01 of the target, -1 or 1 for a step down
    /// or up, and 2 when the step reached the target and was clamped. Cur 1.5, target 1, step 0.2
    /// gives 1.3 with -1; cur 1.05 gives 0.85, clamped to 1 with 2. It overwrites the shared
    /// tmpValueF.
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
    /// Advances every unit in _dicVirus by one frame, then creates at most one waiting unit and
    /// removes at most one queued id from each removal queue. Touching the plain while undeadState
    /// is zero returns at once. That also skips the collision callback, creation and removals for
    /// that frame.
    /// </summary>
    public void UpdatePerFrame()
    {
        // Clears the previous frame's collision results before units register new ones below;
        // CollisionCallback resolves them after the loop.
        skillBulletSys.ClearCollision();

        UpdateBlinkVirus();

        en = _dicVirus.GetEnumerator();
        tmpUpdated = false;
        while (en.MoveNext())
        {
            tmpData = en.Current.Value;
            // aliveTime gates hit reactions: BulletHitVirus ignores non-push hits on units younger
            // than one second.
            tmpData.aliveTime += Time.deltaTime;
            // Only the first unit per frame whose dirty time has reached dianShiChengJinUpdateTime
            // is refreshed; a positive percent is reported to Lua with the unit id.
            if (tmpData.bDianShiChengJinDirty)
            {
                tmpData.fDianShiChengJinTime += Time.deltaTime;
                if (!tmpUpdated && tmpData.fDianShiChengJinTime >= dianShiChengJinUpdateTime)
                {
                    tmpUpdated = true;
                    tmpPercent = tmpData.UpdateDianShiChengJinPercent();
                    if (tmpPercent > 0)
                    {
                        UIManager.CallLuaFuncParam("Battle:DianShiChengJinDrop", tmpPercent.ToString(), tmpData.id);
                    }
                }
            }
            // Eases body scale back to 1 after BulletHitVirus squashes it; the model is only
            // touched when StepValue actually moved the value.
            tmpData.curBodyScale = StepValue(tmpData.curBodyScale, 1f, tmpData.changeBodyScaleSpeed, out tmpStepType);
            if (tmpStepType != 0)
            {
                tmpData.SetModelBodyScale(tmpData.curBodyScale);
            }
            // A booming unit grows toward its own real scale, while other units follow scaleRate
            // times it.
            if (tmpData.state == VirusState.Booming)
            {
                tmpData.curScale = StepValue(tmpData.curScale, tmpData.GetScaleReal(), tmpData.changeScaleSpeed, out tmpStepType);
            }
            else
            {
                tmpData.curScale = StepValue(tmpData.curScale, scaleRate * tmpData.GetScaleReal(), tmpData.changeScaleSpeed, out tmpStepType);
            }
            if (tmpStepType != 0)
            {
                tmpData.SetModelScale(tmpData.curScale);
            }

            if (tmpData.state == VirusState.Moving)
            {
                if (tmpData.obj == null)
                {
                    Debug.LogError("tmpData.obj  已被删除 id=" + tmpData.id);
                    continue;
                }
                tmpPos = tmpData.obj.localPosition;
                // tmpDir starts as the stored move direction. Changes to it last only for this
                // frame unless SetMoveDir writes them back.
                tmpRadius = tmpData.GetCurRadius();
                curDir = tmpData.GetMoveDir();
                tmpDir.x = curDir.x;
                tmpDir.y = curDir.y;
                bTop = false;
                //躲避挡板
                if (tfPlain != null && tmpData.avoidTime > 1e-3f)
                {
                    // While avoidTime is positive, the stored direction's horizontal part is
                    // flipped to point away from the plain's side. This frame's movement is then
                    // purely horizontal away from it, for example (1,0) for a unit right of the
                    // plain.
                    tmpData.avoidTime -= Time.deltaTime;
                    if (tmpPos.x > tfPlain.localPosition.x)
                    {
                        if (tmpDir.x < 0)
                        {
                            tmpDir.x = -tmpDir.x;
                            tmpData.SetMoveDir(tmpDir);
                        }
                        tmpDir.x = 1;
                        tmpDir.y = 0;
                    }
                    else if (tmpPos.x <= tfPlain.localPosition.x)
                    {
                        if (tmpDir.x > 0)
                        {
                            tmpDir.x = -tmpDir.x;
                            tmpData.SetMoveDir(tmpDir);
                        }
                        tmpDir.x = -1;
                        tmpDir.y = 0;
                    }
                }

                // Side walls sit at x = ±320, measured to the unit's edge; the position sign check
                // means only the wall on the unit's side counts. The horizontal part is forced
                // away from that wall.
                if (tmpPos.x > 0 && tmpPos.x + tmpRadius > 320f)
                {
                    tmpDir.x = -Mathf.Abs(tmpDir.x);
                    // If the path was more horizontal than vertical, it is replaced by the cosine
                    // and sine of a random angle between the two bounds. The angle is in radians,
                    // as Mathf.Cos and Mathf.Sin take, and the old vertical sign is kept through
                    // tmpUpDown.
                    if (Mathf.Abs(tmpDir.x) > Mathf.Abs(tmpDir.y))
                    {
                        //尾部碰撞
                        float r = Random.Range(0.785375f, 1.0471667f);
                        tmpDir.x = -Mathf.Cos(r);
                        tmpUpDown = Mathf.Abs(tmpDir.y) < 0.001f ? -1 : tmpDir.y / Mathf.Abs(tmpDir.y);
                        tmpDir.y = Mathf.Sin(r) * tmpUpDown;
                    }
                    tmpData.SetMoveDir(tmpDir);
                }
                else if (tmpPos.x < 0 && tmpPos.x - tmpRadius < -320f)
                {
                    tmpDir.x = Mathf.Abs(tmpDir.x);
                    if (Mathf.Abs(tmpDir.x) > Mathf.Abs(tmpDir.y))
                    {
                        //尾部碰撞
                        float r = Random.Range(0.785375f, 1.0471667f);
                        tmpDir.x = Mathf.Cos(r);
                        tmpUpDown = Mathf.Abs(tmpDir.y) < 0.001f ? -1 : tmpDir.y / Mathf.Abs(tmpDir.y);
                        tmpDir.y = Mathf.Sin(r) * tmpUpDown;
                    }
                    tmpData.SetMoveDir(tmpDir);
                }
                // At the top edge the vertical part is forced downward, and bTop marks the bounce
                // for the push step below.
                if (tmpPos.y > 0 && tmpPos.y + tmpRadius > screenHalf)
                {
                    tmpDir.y = -Mathf.Abs(tmpDir.y);
                    tmpData.SetMoveDir(tmpDir);
                    bTop = true;
                }
                else if (bottomRebound && tmpPos.y < 0 && tmpPos.y - tmpRadius < -screenHalf)
                {
                    //调试用
                    tmpDir.y = Mathf.Abs(tmpDir.y);
                    tmpData.SetMoveDir(tmpDir);
                }
                else if (!bottomRebound && tmpPos.y < 0 && tmpPos.y + tmpRadius < -screenHalf)
                {
                    tmpPos.y = Mathf.Abs(tmpPos.y);
                }

                tmpData.tmpTime += Time.deltaTime;
                // Registers this unit with the skill bullets at its position before this frame's
                // movement.
                skillBulletSys.CollisionVirus(tmpData, tmpPos, tmpRadius);

                if (tfPlain != null)
                {
                    // -1 marks the plain distance as not yet measured, so the tracing step can
                    // reuse the distance when the contact check has already computed it.
                    tmpValueF = -1f;
                    if (undeadState == 0)
                    {
                        //阻挡
                        tmpValueF = Vector3.Distance(tfPlain.localPosition, tmpPos);
                        // Contact counts when the centres are within 10 plus the unit's radius.
                        if (tmpValueF <= 10f + tmpRadius)
                        {
                            BattleManager.getInstance().iTouchVirus = 0;
                            UIManager.CallLuaFuncParam("Battle:PlainDead", string.Empty, 0);
                            return;
                        }
                    }
                    //追踪
                    if (tmpData.nType == 25)
                    {
                        if (tmpData.traceStopTime > 0f)
                        {
                            tmpData.traceStopTime -= Time.deltaTime;
                        }
                        else
                        {
                            if (tmpValueF < 0)
                            {
                                tmpValueF = Vector3.Distance(tfPlain.localPosition, tmpPos);
                            }
                            if (tmpValueF <= tmpData.traceDistance + tmpRadius)
                            {
                                Vector3 targetDir = (tfPlain.localPosition - tmpPos).normalized;
                                tmpData.SetMoveDir(targetDir);
                            }
                        }
                    }
                }
                //治愈技能
                if (tmpData.nType == (int)VirusType.VirusType_Blood)
                {
                    // cureSkillWait accumulates frame time. Once it exceeds cureSkillCD, it
                    // restarts from zero and CureBlood runs, so healing fires about once per
                    // cureSkillCD seconds.
                    tmpData.cureSkillWait += Time.deltaTime;
                    if (tmpData.cureSkillWait > tmpData.cureSkillCD)
                    {
                        tmpData.cureSkillWait = 0;
                        tmpData.CureBlood();
                    }
                }
                //撞击
                if (tmpData.bPushing)
                {
                    // pushValue decays by 2 per second. While the unit still heads down, pushValue
                    // is added to this frame's vertical direction only, so a stored y of -1 with
                    // pushValue 0.6 moves as -0.4. At the top edge the vertical part is zeroed and
                    // pushValue is capped at 1. The push ends when the direction turns upward or
                    // pushValue runs out.
                    tmpData.pushValue -= Time.deltaTime * 2;
                    if (tmpData.nType == 12)
                    {
                        tmpData.traceStopTime = 2f;
                    }
                    if (tmpDir.y > 0 || tmpData.pushValue <= 0)
                    {
                        tmpData.pushValue = 0;
                        tmpData.bPushing = false;
                    }
                    else
                    {
                        if (bTop)
                        {
                            tmpDir.y = 0;
                            tmpData.pushValue = Mathf.Min(tmpData.pushValue, 1);
                        }
                        else
                        {
                            tmpDir.y += tmpData.pushValue;
                        }
                    }
                }
                //移动
                if (!tmpData.bDoNotMove)
                {
                    // Speed eases toward speedRate times real speed at changeSpeed per frame,
                    // which is how the 3/5 slowdown from BulletHitVirus wears off. Multiplying by
                    // deltaTime / 0.02 makes curSpeed a distance per 0.02 s. At speed 5 and 60
                    // frames per second, a unit moves about 4.17 units per frame along tmpDir.
                    tmpData.curSpeed = StepValue(tmpData.curSpeed, tmpData.GetSpeedReal() * speedRate, tmpData.changeSpeed, out tmpStepType);
                    tmpPos.x += tmpDir.x * tmpData.curSpeed * Time.deltaTime / 0.02f;
                    tmpPos.y += tmpDir.y * tmpData.curSpeed * Time.deltaTime / 0.02f;
                    tmpData.obj.localPosition = tmpPos;
                }
                // The collision target is updated even when the unit does not move; CollisionVirus
                // may then turn it away from a type 20 unit.
                collisionSys.TargetUpdate(tmpData.id, tmpPos, tmpRadius);
                CollisionVirus(tmpData);
            }
            else if (tmpData.state == VirusState.Booming)
            {
                if (tmpData.boomTime > 1.2f)
                {
                    if (tmpData.mono2 != null)
                    {
                        tmpData.mono2.SetSpeedRate(2);
                    }
                    tmpData.boomTime -= Time.deltaTime;
                    tmpData.obj.localPosition = tmpData.ShakePos();
                    // Crossing 1.2 calls SetScaleRate(3.2) with a slow scale change and raises the
                    // animation speed rate to 5.
                    if (tmpData.boomTime <= 1.2f)
                    {
                        tmpData.SetScaleRate(3.2f);
                        tmpData.changeScaleSpeed = 2f / 4;
                        if (tmpData.mono2 != null)
                        {
                            tmpData.mono2.SetSpeedRate(5);
                        }
                    }
                }
                else if (tmpData.boomTime > 0.8f)
                {
                    tmpData.boomTime -= Time.deltaTime;
                    tmpData.obj.localPosition = tmpData.ShakePos();
                    // Crossing 0.8 shows the circle, makes the scale change fast and sets boomTime
                    // to 0.5, so the band between 0.5 and 0.8 is skipped. bSendKillMsg stops the
                    // final phase from sending Battle:KillVirus a second time.
                    if (tmpData.boomTime <= 0.8f)
                    {
                        tmpData.ShowBoomCircle();
                        tmpData.changeScaleSpeed = 60f / 4;
                        tmpData.boomTime = 0.5f;
                        tmpData.bSendKillMsg = true;
                        ComponentData data = ComponentData.Get(UIManager.uiRoot);
                        data.Id = tmpData.id;
                        data.Pos = tmpData.obj.localPosition;
                        UIManager.CallLuaFuncCall("Battle:KillVirus", UIManager.uiRoot);
                    }
                }
                else if (tmpData.boomTime >= 0.3f)
                {
                    tmpData.boomTime -= Time.deltaTime;

                    if (tmpData.boomTime < 0.45f)
                    {
                        tmpData.changeScaleSpeed = 36f / 4;
                    }
                    // In this band the expanding unit can still hit the plain: it updates its
                    // collision target and, when undeadState is zero, ends the frame on contact
                    // like a moving unit.
                    tmpPos = tmpData.obj.localPosition;
                    tmpRadius = tmpData.GetCurRadius();
                    collisionSys.TargetUpdate(tmpData.id, tmpPos, tmpRadius);
                    if (tfPlain != null && undeadState == 0)
                    {
                        if (Vector3.Distance(tfPlain.localPosition, tmpPos) <= 10f + tmpRadius)
                        {
                            BattleManager.getInstance().iTouchVirus = 0;
                            UIManager.CallLuaFuncParam("Battle:PlainDead", string.Empty, 0);
                            return;
                        }
                    }
                }
                else if (tmpData.boomTime < 0.3f)
                {
                    tmpData.changeScaleSpeed = 20f / 4;
                    // Circle alpha follows boomTime * 2, from about 0.6 down to 0. At zero the
                    // kill message is sent if the earlier phase did not send it. KillVirus only
                    // queues the removal, so the dictionary being enumerated is not changed.
                    tmpData.SetBoomCircleAlpha(tmpData.boomTime * 2f);
                    tmpData.boomTime -= Time.deltaTime;
                    if (tmpData.boomTime <= 0)
                    {
                        if (!tmpData.bSendKillMsg)
                        {
                            tmpData.bSendKillMsg = true;
                            ComponentData data = ComponentData.Get(UIManager.uiRoot);
                            data.Id = tmpData.id;
                            data.Pos = tmpData.obj.localPosition;
                            UIManager.CallLuaFuncCall("Battle:KillVirus", UIManager.uiRoot);
                        }
                        KillVirus(tmpData.id);
                    }
                }
            }
            else if (tmpData.state == VirusState.InDeath)
            {
                //等待删除
            }
            else
            {
                // Units in any other state stay where they are but keep their collision target
                // current.
                tmpPos = tmpData.obj.localPosition;
                tmpRadius = tmpData.GetCurRadius();
                collisionSys.TargetUpdate(tmpData.id, tmpPos, tmpRadius);
            }
        }

        // Runs after every moving unit has registered its collisions; it is skipped on frames that
        // ended at plain contact.
        skillBulletSys.CollisionCallback();

        Dictionary<int, VirusData>.Enumerator enWaiting = _waittingList.GetEnumerator();
        while (enWaiting.MoveNext())
        {
            tmpData = enWaiting.Current.Value;
            // Creates the first waiting unit whose template has loaded, then stops. Breaking right
            // after Remove keeps the enumerator from advancing over a changed dictionary. Units
            // still loading are retried on later frames, so at most one unit is instantiated per
            // frame.
            if (_dicVirusTemplate.ContainsKey(tmpData.nType))
            {
                CreateVirusImmediately(tmpData);
                _waittingList.Remove(enWaiting.Current.Key);
                break;
            }
        }
        // Clears tmpData so the shared field holds no unit between frames.
        tmpData = null;

        // Each queue loses at most one id per frame, spreading Destroy calls over several frames.
        if (_virusToRemove.Count > 0)
        {
            KillVirusImmediately(_virusToRemove[0]);
            _virusToRemove.RemoveAt(0);
        }

        if (_virusToRemoveLocal.Count > 0)
        {
            KillVirusLocal(_virusToRemoveLocal[0]);
            _virusToRemoveLocal.RemoveAt(0);
        }
    }

    /// <summary>
    /// Takes the screen half height from the UI camera's CameraAjustor and stores the systems this
    /// class calls into; it must run before UpdatePerFrame or CreateVirusImmediately uses them. The
    /// template root is created only once, so calling Init again after Clear keeps loaded
    /// templates.
    /// </summary>
    public void Init(Transform root, SkillBulletSys sys, BulletCollisionDetection collisionSystem, BulletBoomSys boomSystem)
    {
        CameraAjustor ca = GameSceneManager.uiCameraObj.GetComponent<CameraAjustor>();
        screenHalf = ca.curHeight / 2f;
        skillBulletSys = sys;
        collisionSys = collisionSystem;
        bulletBoomSys = boomSystem;
        tfVirusRoot = root;
        if (tfVirusTemplateRoot == null)
        {
            GameObject virusTemplateRoot = new GameObject();
            tfVirusTemplateRoot = virusTemplateRoot.transform;
            tfVirusTemplateRoot.name = "VirusTemplateRoot";
        }
    }

    public void SetPlainTransform(Transform plain)
    {
        tfPlain = plain;
    }

    /// <summary>
    /// Registers a unit in _waittingList and returns its data before the object exists;
    /// UpdatePerFrame instantiates it later. An id already present in any of the four unit
    /// dictionaries is rejected with null. bloodHole keeps the starting health, and blood is the
    /// current health that UpdateBlood lowers. The prefab is loaded asynchronously only when no
    /// template is cached for the type.
    /// </summary>
    public VirusData CreateVirus(int id, int nType, BigNumber blood, int level, float scale, Vector3 birthPos, Vector2 moveDir, float speed,int gold, int parentMonster)
    {
        if (_waittingList.ContainsKey(id) || _dicVirus.ContainsKey(id) || _waittingSummoning.ContainsKey(id) || _waittingToShow.ContainsKey(id))
        {
            Debug.LogError("CreateVirus error!!  已存在的ID");
            return null;
        }
        string path = string.Format(templatePath, nType);
        VirusData data = new VirusData();
        data.id = id;
        data.nType = nType;
        data.bloodHole = new BigNumber(blood);
        data.blood = new BigNumber(data.bloodHole);
        data.bloodDianShiChengJin = new BigNumber("0");
        data.level = level;
        data.gold = gold;
        data.scale = scale;
        data.curScale = scale;
        data.state = VirusState.Creating;
        data.birthPos = birthPos;
        data.SetMoveDir(moveDir);
        data.curSpeed = speed;
        data.moveSpeed = speed;
        data.parentMonster = parentMonster;
        _waittingList[id] = data;
        if (!_dicVirusTemplate.ContainsKey(nType))
        {
            var loadtask = assetloader.AssetLoaderMgr.getInstance().loadAssetAsync(path,
                    (bool manual, assetloader.TaskBase task) =>
                    {
                        // The callback checks the cache again, so if two loads of the same type
                        // finish, only the first becomes the template.
                        if (!_dicVirusTemplate.ContainsKey(task._iParam))
                        {
                            // The loaded prefab is instantiated under the template root and parked
                            // at x = 9999. The type key comes from the task's _iParam, which is
                            // set below.
                            GameObject obj = assetloader.AssetLoaderMgr.getInstance().getAsset(task._taskName, true) as GameObject;
                            if (obj != null)
                            {
                                GameObject template = GameObject.Instantiate(obj);
                                template.transform.SetParent(tfVirusTemplateRoot);
                                template.transform.localPosition = new Vector3(9999f, 0, 0);
                                _dicVirusTemplate[task._iParam] = template;
                            }
                        }
                    });
            loadtask._iParam = nType;
        }
        return data;
    }

    /// <summary>
    /// Instantiates a waiting unit from its cached template and routes it. With a parent it waits
    /// in _waittingSummoning; with a positive group id it waits in _waittingToShow to blink.
    /// Otherwise it enters _dicVirus as Moving, with sorting orders and a collision target. A
    /// missing template or an already instantiated id makes it log an error and do nothing.
    /// </summary>
    private void CreateVirusImmediately(VirusData data)
    {
        if (!_dicVirusTemplate.ContainsKey(data.nType))
        {
            Debug.LogError("CreateVirusImmediately error!!  病毒模板未加载 data.nType=" + data.nType);
            return;
        }
        if (_dicVirus.ContainsKey(data.id) || _waittingSummoning.ContainsKey(data.id) || _waittingToShow.ContainsKey(data.id))
        {
            Debug.LogError("CreateVirusImmediately error!!  已存在的ID");
            return;
        }
        GameObject obj = UnityEngine.Object.Instantiate(_dicVirusTemplate[data.nType]);
        obj.transform.SetParent(tfVirusRoot);
        obj.transform.name = data.id.ToString();
        data.obj = obj.transform;
        data.InitBloodText();
        data.InitMono(tfVirusRoot, tfPlain);
        data.UpdateColor();
        data.bloodText.ShowBlood(data.blood);
        data.obj.localPosition = data.birthPos;
        data.obj.localScale = Vector3.one * data.scale;
        data.SetMoveDir(data.GetMoveDir());

        if (data.parentMonster != 0)
        {
            //待召唤状态
            data.state = VirusState.Creating;
            if (_waittingSummoning.ContainsKey(data.id))
            {
                _waittingSummoning[data.id] = data;
            }
            else
            {
                _waittingSummoning.Add(data.id, data);
            }
            BattleManager.getInstance().OnCreateVirusComplete(data);
        }
        else if (data.nGroupID > 0)
        {
            data.state = VirusState.Creating;
            if (_waittingToShow.ContainsKey(data.id))
            {
                _waittingToShow[data.id] = data;
            }
            else
            {
                _waittingToShow.Add(data.id, data);
            }
            BattleManager.getInstance().OnCreateVirusBlink(data);
        }
        else
        {
            data.state = VirusState.Moving;
            _dicVirus[data.id] = data;
            // Type 20 units are also listed in _dicCollisionVirus so other units bounce off them.
            if (data.nType == 20)
            {
                _dicCollisionVirus[data.id] = data;
            }
            SetSortingOrder(data);
            collisionSys.CreateTarget(data.id, data.obj.localPosition, data.GetCurRadius());
            BattleManager.getInstance().OnCreateVirusComplete(data);
        }
    }

    /// <summary>
    /// Steps the shared alpha by _blinkSpeed per second and applies it to every unit waiting to
    /// show. Each time the alpha passes 0 or 1, it is clamped, its direction reverses and
    /// _blinkCount drops by one; when the count reaches zero, the units are shown. Start alpha 0,
    /// speed 4 and count 2 take about half a second: up to 1, back to 0, then shown.
    /// </summary>
    public void UpdateBlinkVirus()
    {
        if (!_bBlinking)
        {
            return;
        }
        _curBlinkAlpha += Time.deltaTime * _blinkSpeed;
        if (_curBlinkAlpha < 0f)
        {
            _curBlinkAlpha = 0f;
            _blinkSpeed = -_blinkSpeed;
            _blinkCount--;
        }
        else if (_curBlinkAlpha > 1f)
        {
            _curBlinkAlpha = 1f;
            _blinkSpeed = -_blinkSpeed;
            _blinkCount--;
        }
        enBlink = _waittingToShow.GetEnumerator();
        while (enBlink.MoveNext())
        {
            VirusData virus = enBlink.Current.Value;
            virus.SetAlpha(_curBlinkAlpha);
        }
        if (_blinkCount == 0)
        {
            _bBlinking = false;
            ToShowAllBlinkVirus();
        }
    }

    /// <summary>
    /// Starts the blink that UpdateBlinkVirus runs for every unit in _waittingToShow; the sign of
    /// blinkSpeed sets whether the alpha first rises or falls from startAlpha.
    /// </summary>
    public void StartBlinkVirus(int nGroupID, float blinkSpeed, int blinkCount, float startAlpha)
    {
        _bBlinking = true;
        _blinkSpeed = blinkSpeed;
        _blinkCount = blinkCount;
        _curBlinkAlpha = startAlpha;
    }

    /// <summary>
    /// Moves every unit waiting to show into _dicVirus as Moving, with the same setup as the direct
    /// route in CreateVirusImmediately, then empties the waiting set. Entries only go into other
    /// dictionaries, so enumerating _waittingToShow stays valid.
    /// </summary>
    public void ToShowAllBlinkVirus()
    {
        enBlink = _waittingToShow.GetEnumerator();
        while (enBlink.MoveNext())
        {
            VirusData virus = enBlink.Current.Value;
            virus.state = VirusState.Moving;
            _dicVirus[virus.id] = virus;
            if (virus.nType == 20)
            {
                _dicCollisionVirus[virus.id] = virus;
            }
            SetSortingOrder(virus);
            collisionSys.CreateTarget(virus.id, virus.obj.localPosition, virus.GetCurRadius());
            BattleManager.getInstance().OnCreateVirusComplete(virus);
        }
        _waittingToShow.Clear();
    }

    /// <summary>
    /// Releases a summoned or grouped unit into the moving set; a unit with neither a parent nor a
    /// group is left untouched. It does not notify BattleManager itself, because
    /// CreateVirusImmediately reported summoned units when they were instantiated.
    /// </summary>
    public void ToShowSummoningVirus(VirusData data)
    {
        int parentMonster = data.parentMonster;
        int nGroupID = data.nGroupID;
        if (parentMonster == 0 && nGroupID == 0)
        {
            return;
        }
        if (_waittingSummoning.ContainsKey(data.id))
        {
            _waittingSummoning.Remove(data.id);
        }
        data.state = VirusState.Moving;
        _dicVirus[data.id] = data;
        if (data.nType == 20)
        {
            _dicCollisionVirus[data.id] = data;
        }
        SetSortingOrder(data);
        collisionSys.CreateTarget(data.id, data.obj.localPosition, data.GetCurRadius());
    }

    /// <summary>
    /// Marks a live unit InDeath and queues its id for KillVirusImmediately, so the object is
    /// destroyed on a later frame. A level 1 type 12 unit only loses its collision target, because
    /// its booming sequence sends Battle:KillVirus itself. Other units report id, position and Tag
    /// 0 to Lua through the shared ComponentData and may play a death boom at 1.5 times real scale.
    /// Unknown ids are ignored.
    /// </summary>
    public void KillVirus(int id)
    {
        VirusData virus = GetVirus(id);
        if (virus == null)
        {
            return;
        }
        virus.state = VirusState.InDeath;
        _virusToRemove.Add(id);
        if (virus.nType == 12 && virus.level == 1)
        {
            collisionSys.KillTarget(id);
        }
        else
        {
            ComponentData data = ComponentData.Get(UIManager.uiRoot);
            data.Id = id;
            data.Pos = virus.obj.localPosition;
            data.Tag = 0;
            if (virus.nNeedDeadBoom)
            {
                bulletBoomSys.PlayDeadBoom(data.Pos, virus.GetScaleReal() * 1.5f);
            }
            UIManager.CallLuaFuncCall("Battle:KillVirus", UIManager.uiRoot);
            collisionSys.KillTarget(id);
        }
    }

    /// <summary>
    /// Like KillVirus, but finishes at once. It reports Tag 1, uses the origin as position when the
    /// object is already gone, destroys the unit and removes it from both moving dictionaries.
    /// Removing entries while _dicVirus is enumerated would break that enumeration, which is why
    /// KillAllVirusLocal only queues ids.
    /// </summary>
    public void KillVirusLocal(int id)
    {
        VirusData virus = GetVirus(id);
        if (virus == null)
        {
            return;
        }
        virus.state = VirusState.InDeath;
        ComponentData data = ComponentData.Get(UIManager.uiRoot);
        data.Id = id;
        if (virus.obj == null)
        {
            data.Pos = Vector3.zero;
        }
        else
        {
            data.Pos = virus.obj.localPosition;
        }
        data.Tag = 1;
        if (virus.nNeedDeadBoom)
        {
            bulletBoomSys.PlayDeadBoom(data.Pos, virus.GetScaleReal() * 1.5f);
        }
        UIManager.CallLuaFuncCall("Battle:KillVirus", UIManager.uiRoot);
        collisionSys.KillTarget(id);
        virus.Destroy();
        if (virus.nType == 20)
        {
            _dicCollisionVirus.Remove(virus.id);
        }
        _dicVirus.Remove(id);
    }

    /// <summary>
    /// Marks every moving unit InDeath except the one with expectID and those of expectType, drops
    /// their collision targets and queues them for KillVirusLocal one per frame. All waiting sets
    /// and the collision set are cleared immediately.
    /// </summary>
    public void KillAllVirusLocal(int expectID, int expectType)
    {
        Dictionary<int, VirusData>.Enumerator en = _dicVirus.GetEnumerator();
        while (en.MoveNext())
        {
            int key = en.Current.Key;
            if (key == expectID)
            {
                continue;
            }
            if (en.Current.Value.nType == expectType)
            {
                continue;
            }
            en.Current.Value.state = VirusState.InDeath;
            collisionSys.KillTarget(key);
            _virusToRemoveLocal.Add(key);
        }
        _waittingList.Clear();
        _waittingSummoning.Clear();
        _waittingToShow.Clear();
        _dicCollisionVirus.Clear();
    }

    /// <summary>
    /// Destroys a unit still in _dicVirus and removes it from both moving dictionaries; an id that
    /// is already gone is ignored, so a duplicate in the queue does nothing.
    /// </summary>
    public void KillVirusImmediately(int id)
    {
        VirusData virus = GetVirus(id);
        if (virus == null)
        {
            return;
        }
        virus.Destroy();
        if (virus.nType == 20)
        {
            _dicCollisionVirus.Remove(virus.id);
        }
        _dicVirus.Remove(id);
    }

    public VirusData GetVirus(int id)
    {
        if (_dicVirus.ContainsKey(id))
        {
            return _dicVirus[id];
        }
        return null;
    }

    /// <summary>
    /// Returns the origin for an unknown id or a destroyed object.
    /// </summary>
    public Vector3 GetVirusPos(int id)
    {
        if (_dicVirus.ContainsKey(id) && _dicVirus[id].obj != null)
        {
            return _dicVirus[id].obj.localPosition;
        }
        return Vector3.zero;
    }

    public VirusData GetSummoningVirus(int id)
    {
        if (_waittingSummoning.ContainsKey(id))
        {
            return _waittingSummoning[id];
        }
        return null;
    }

    /// <summary>
    /// Writes into pos the point on the lower half of the unit's circle at horizontal position
    /// posX. Within the radius, y is the centre minus sqrt(r² − x²): radius 10 and offset 6 give
    /// sin(acos 0.6) * 10 = 8 below the centre. Outside the radius, pos gets posX and the centre's
    /// y. For a missing or dead unit, pos is left unchanged.
    /// </summary>
    public void GetCollisionPos(int id, float posX, ref Vector3 pos)
    {
        VirusData virus = GetVirus(id);
        if (virus == null || virus.IsDead())
        {
            return;
        }
        float x = posX - virus.obj.localPosition.x;
        float r = virus.GetCurRadius();
        if (Mathf.Abs(x) >= r)
        {
            pos.x = virus.obj.localPosition.x + x;
            pos.y = virus.obj.localPosition.y;
        }
        else
        {
            pos.x = posX;
            pos.y = virus.obj.localPosition.y - Mathf.Sin(Mathf.Acos(x / r)) * r;
        }
    }

    /// <summary>
    /// Starts a battle's health tally with the remaining health equal to the total.
    /// </summary>
    public void SetTotalBlood(BigNumber totalBlood)
    {
        _totalBlood.SetValue(totalBlood);
        _lastBlood.SetValue(totalBlood);
    }

    public float GetLastBloodPercent()
    {
        return _lastBlood.Des(_totalBlood);
    }

    /// <summary>
    /// Subtracts damage from the unit and from the remaining total, and adds it to the tracked
    /// damage when tracking is on. It returns true while the unit survives, after refreshing its
    /// color and health text. It returns false for a missing or dead unit and when the hit kills
    /// it.
    /// </summary>
    public bool UpdateBlood(VirusData virusData, BigNumber changeValue)
    {
        if (virusData == null || virusData.IsDead())
        {
            return false;
        }
        // Summoned units (parentMonster not 0) count toward the remaining total too: their health
        // is added to it through InitBloodByParentBlood.
        virusData.blood.Sub(changeValue);
        _lastBlood.Sub(changeValue);
        DianShiChengJinCount(virusData, changeValue);
        // On death, the now negative health is passed to _lastBlood.Sub, so the remaining total
        // drops by the health the unit had rather than by the full hit. With 30 health and a 50
        // hit, health ends at -20 and the total falls by 50 then rises by 20. Level 1 type 12
        // units start booming, bTransforMonster units wait in InDeath for Lua, and all others go
        // through KillVirus.
        if (virusData.blood.IsLessThanZero())
        {
            virusData.UpdateDianShiChengJinPercent();
            virusData.bDianShiChengJinDirty = true;
            _lastBlood.Sub(virusData.blood);
            if (virusData.nType == 12 && virusData.level == 1)
            {
                virusData.SetUnHurt(true);
                virusData.ShakeAndBoom();
                virusData.StopCircleAction();
                UIManager.CallLuaFuncParam("Battle:StartBooming", string.Empty, virusData.id);
            }
            else if (virusData.bTransforMonster)
            {
                virusData.SetUnHurt(true);
                virusData.state = VirusState.InDeath;
                virusData.moveSpeed = 0f;
                UIManager.CallLuaFuncParam("Battle:SendKillMsg", string.Empty, virusData.id);
            }
            else
            {
                KillVirus(virusData.id);
            }
            return false;
        }
        else
        {
            virusData.UpdateColor();
            virusData.bloodText.ShowBlood(virusData.blood);
            return true;
        }
    }

    /// <summary>
    /// Gives a unit its hit reaction. Bullet types 5 to 8 push a downward-moving live unit back up,
    /// adding 0.3 to pushValue up to a cap of 2, and cut its speed to 3/5 of real speed;
    /// UpdatePerFrame then lets both wear off.
    /// </summary>
    public void BulletHitVirus(VirusData virusData, int nBulletType)
    {
        _hitSoundTime -= Time.deltaTime;
        if (_hitSoundTime <= 0f)
        {
            _hitSoundTime = 0.2f;
        }
        if (virusData != null && !virusData.IsDead() && (nBulletType >= 5 && nBulletType <= 8))
        {
            if (virusData.GetMoveDir().y < 0f)
            {
                virusData.bPushing = true;
                virusData.pushValue += 0.3f;
                virusData.pushValue = Mathf.Min(virusData.pushValue, 2f);
            }
            virusData.curSpeed = virusData.GetSpeedReal() * 3f / 5f;
        }
        else
        {
            // A missing or dead unit, and units younger than 1 second, get no hit reaction.
            if (virusData == null || virusData.IsDead() || virusData.aliveTime < 1f)
            {
                return;
            }
            // Other bullets squash the body at most every 0.08 seconds, by size. With scaleRate 1,
            // a real scale of 80 falls in the 91 band and gives 0.78; type 50 always gets 0.9, and
            // anything over 161 keeps 1. UpdatePerFrame eases curBodyScale back to 1, and every
            // type except 22 is also slowed to 3/5 speed.
            if (Time.time > virusData.hitTime + 0.08f)
            {
                tmpValueF = scaleRate * virusData.GetScaleReal();
                if (virusData.nType == 50)
                {
                    tmpValueF = 0.9f;
                }
                else if (tmpValueF <= 66f)
                {
                    tmpValueF = 0.73f;
                }
                else if (tmpValueF <= 91f)
                {
                    tmpValueF = 0.78f;
                }
                else if (tmpValueF <= 121f)
                {
                    tmpValueF = 0.83f;
                }
                else if (tmpValueF <= 161f)
                {
                    tmpValueF = 0.88f;
                }
                else
                {
                    tmpValueF = 1f;
                }
                virusData.curBodyScale = tmpValueF;
                virusData.hitTime = Time.time;
            }
            if (virusData.nType != 22)
            {
                virusData.curSpeed = virusData.GetSpeedReal() * 3f / 5f;
            }
        }
    }

    /// <summary>
    /// Stacks the model's sprites from the level's base order. The first seven children of
    /// Model/Body get base+0 to base+6 and later ones share base+7; Model/Circle gets base+8 and
    /// every child of Model/Center gets base+9. With base 100, body child 9 gets 107 and the circle
    /// 108. Missing parts or renderers are skipped.
    /// </summary>
    private void SetSortingOrder(VirusData data)
    {
        UtilTools.ResetSpriteRenderShader(data.obj);
        int startOrder = BattleManager.getInstance().GetVirusSortingOrder(data.level);
        Transform tfModelBody = data.obj.Find("Model/Body");
        if (tfModelBody)
        {
            int count = tfModelBody.childCount;
            for (int i = 0; i < count; i++)
            {
                SpriteRenderer render = tfModelBody.GetChild(i).GetComponent<SpriteRenderer>();
                if (render)
                {
                    if (i < 7)
                    {
                        render.sortingOrder = startOrder + i;
                    }
                    else
                    {
                        render.sortingOrder = startOrder + 7;
                    }
                }
            }
        }
        Transform tfCircle = data.obj.Find("Model/Circle");
        if (tfCircle)
        {
            SpriteRenderer render = tfCircle.GetComponent<SpriteRenderer>();
            if (render)
            {
                render.sortingOrder = startOrder + 8;
            }
        }
        Transform tfCenter = data.obj.Find("Model/Center");
        if (tfCenter)
        {
            int count = tfCenter.childCount;
            for (int i = 0; i < count; i++)
            {
                 SpriteRenderer render = tfCenter.GetChild(i).GetComponent<SpriteRenderer>();
                  if (render)
                  {
                      render.sortingOrder = startOrder + 9;
                  }
            }
        }
    }

    /// <summary>
    /// A nonzero state turns off the plain contact checks in UpdatePerFrame; Lua also receives the
    /// new state.
    /// </summary>
    public void SetUndeadState(int state)
    {
        undeadState = state;
        UIManager.CallLuaFuncParam("Battle:SetUndeadState", string.Empty, state);
    }

    /// <summary>
    /// Affects movement through the target speed in UpdatePerFrame, and immediately sets each
    /// moving unit's rotate speed to this rate times the unit's own speed rate.
    /// </summary>
    public void SetSpeedRate(float rate)
    {
        speedRate = rate;
        Dictionary<int, VirusData>.Enumerator en = _dicVirus.GetEnumerator();
        while (en.MoveNext())
        {
            VirusData virus = en.Current.Value;
            virus.SetMonoRotateSpeed(speedRate * virus.GetSpeedRate());
        }
    }

    /// <summary>
    /// Same as SetSpeedRate, but adds rate to the current multiplier, so 1 plus 0.5 gives 1.5.
    /// </summary>
    public void AddSpeedRate(float rate)
    {
        speedRate += rate;
        Dictionary<int, VirusData>.Enumerator en = _dicVirus.GetEnumerator();
        while (en.MoveNext())
        {
            VirusData virus = en.Current.Value;
            virus.SetMonoRotateSpeed(speedRate * virus.GetSpeedRate());
        }
    }

    public float GetSpeedRate()
    {
        return speedRate;
    }

    /// <summary>
    /// UpdatePerFrame reads this each frame as the target scale multiplier for non-booming units;
    /// their scale then moves toward it at each unit's changeScaleSpeed.
    /// </summary>
    public void SetScaleRate(float rate)
    {
        scaleRate = rate;
    }

    public void AddScaleRate(float rate)
    {
        scaleRate += rate;
    }

    public void SetDianShiChengJin(bool bOpen)
    {
        bDianShiChengJin = bOpen;
    }

    /// <summary>
    /// Adds a hit's damage to the unit's tracked total and marks it dirty for the timed refresh in
    /// UpdatePerFrame; does nothing while tracking is off.
    /// </summary>
    public void DianShiChengJinCount(VirusData data, BigNumber changeValue)
    {
        if (bDianShiChengJin)
        {
            data.bloodDianShiChengJin.Add(changeValue);
            data.bDianShiChengJinDirty = true;
        }
    }

    /// <summary>
    /// Stores the latest percent per id, overwriting any earlier one; ignored while tracking is
    /// off.
    /// </summary>
    public void RecordDianShiChengJin(int id, int percent)
    {
        if (bDianShiChengJin)
        {
            if (!_dicDianShiChengJinCount.ContainsKey(id))
            {
                _dicDianShiChengJinCount.Add(id, percent);
            }
            else
            {
                _dicDianShiChengJinCount[id] = percent;
            }
        }
    }

    /// <summary>
    /// For a recorded id, refreshes a still-living unit's percent first, then returns the recorded
    /// value; returns 0 for ids never recorded.
    /// </summary>
    public int GetDianShiChengJinPercent(int id)
    {
        if (_dicDianShiChengJinCount.ContainsKey(id))
        {
            VirusData virus = GetVirus(id);
            if (virus != null && !virus.blood.IsLessThanZero())
            {
                virus.UpdateDianShiChengJinPercent();
            }	
            return _dicDianShiChengJinCount[id];
        }
        return 0;
    }

    public void DianShiChengJinClear()
    {
        _dicDianShiChengJinCount.Clear();
    }

    /// <summary>
    /// Sums the recorded percents of all ids, including units that have died, until
    /// DianShiChengJinClear runs.
    /// </summary>
    public int GetDianShiChengJinCount()
    {
        int value = 0;
        Dictionary<int, int>.Enumerator en = _dicDianShiChengJinCount.GetEnumerator();
        while (en.MoveNext())
        {
            value += en.Current.Value;
        }
        return value;
    }

    /// <summary>
    /// Returns the ids of live, hurtable units whose circle overlaps a rectangle centred
    /// horizontally on posX, width wide, and spanning posY up to posY + height. Units beyond a
    /// corner are tested by their distance to that corner; units beside an edge are tested by their
    /// extent. A rect at (0,0), 100 wide and 50 high, rejects a unit at (60,60) with radius 12,
    /// since the corner (50,50) is about 14.1 away. The shared _tmpTargetList is returned.
    /// </summary>
    public List<int> RectCollision(float posX, float posY, float width, float height)
    {
        _tmpTargetList.Clear();
        Dictionary<int, VirusData>.Enumerator en = _dicVirus.GetEnumerator();
        while (en.MoveNext())
        {
            VirusData virus = en.Current.Value;
            if (virus.IsDead() || virus.IsUnHurt())
            {
                continue;
            }
            tmpPos = virus.obj.localPosition;
            tmpRadius = virus.GetCurRadius();
            if (tmpPos.x < posX - width / 2f)
            {
                if (tmpPos.x + tmpRadius < posX - width / 2f)
                {
                    continue;
                }
                if (tmpPos.y > posY + height)
                {
                    if (tmpPos.y - tmpRadius >= posY + height)
                    {
                        continue;
                    }
                    tmpX = posX - width / 2f - tmpPos.x;
                    tmpY = posY + height - tmpPos.y;
                    if (Mathf.Sqrt(tmpX * tmpX + tmpY * tmpY) >= tmpRadius)
                    {
                        continue;
                    }
                }
                else if (tmpPos.y < posY)
                {
                    if (tmpPos.y + tmpRadius <= posY)
                    {
                        continue;
                    }
                    tmpX = posX - width / 2f - tmpPos.x;
                    tmpY = posY - tmpPos.y;
                    if (Mathf.Sqrt(tmpX * tmpX + tmpY * tmpY) >= tmpRadius)
                    {
                        continue;
                    }
                }
            }
            else if (tmpPos.x > posX + width / 2f)
            {
                if (tmpPos.x - tmpRadius > posX + width / 2f)
                {
                    continue;
                }
                if (tmpPos.y > posY + height)
                {
                    if (tmpPos.y - tmpRadius >= posY + height)
                    {
                        continue;
                    }
                    tmpX = tmpPos.x - (posX + width / 2f);
                    tmpY = tmpPos.y - (posY + height);
                    if (Mathf.Sqrt(tmpX * tmpX + tmpY * tmpY) >= tmpRadius)
                    {
                        continue;
                    }
                }
                else if (tmpPos.y < posY)
                {
                    if (tmpPos.y + tmpRadius <= posY)
                    {
                        continue;
                    }
                    tmpX = tmpPos.x - (posX + width / 2f);
                    tmpY = tmpPos.y - posY;
                    if (Mathf.Sqrt(tmpX * tmpX + tmpY * tmpY) >= tmpRadius)
                    {
                        continue;
                    }
                }
            }
            else if (tmpPos.y > posY + height)
            {
                if (tmpPos.y - tmpRadius >= posY + height)
                {
                    continue;
                }
            }
            else if (tmpPos.y < posY)
            {
                if (tmpPos.y + tmpRadius <= posY)
                {
                    continue;
                }
            }
            _tmpTargetList.Add(virus.id);
        }
        return _tmpTargetList;
    }

    /// <summary>
    /// Returns the ids of live, hurtable units whose circle touches the given one, meaning the
    /// centre distance is at most the sum of the radii; the given point uses z 0. It returns the
    /// shared _tmpTargetList, so an earlier RectCollision result is lost.
    /// </summary>
    public List<int> CircularCollision(float PosX, float PoxY, float Radius)
    {
        _tmpTargetList.Clear();
        Dictionary<int, VirusData>.Enumerator en = _dicVirus.GetEnumerator();
        while (en.MoveNext())
        {
            VirusData virus = en.Current.Value;
            if (virus.IsDead() || virus.IsUnHurt())
            {
                continue;
            }
            float distance = Vector3.Distance(virus.obj.localPosition, new Vector3(PosX, PoxY, 0));
            if (distance <= Radius + virus.GetCurRadius())
            {
                _tmpTargetList.Add(virus.id);
            }
        }
        return _tmpTargetList;
    }

    /// <summary>
    /// Unit vector from fromPos to toPos in the x-y plane; (0,0) to (3,4) gives (0.6, 0.8).
    /// </summary>
    public Vector2 GetDirection(Vector3 fromPos, Vector3 toPos)
    {
        float x = toPos.x - fromPos.x;
        float y = toPos.y - fromPos.y;
        float distance = Mathf.Sqrt(x * x + y * y);
        return new Vector2(x / distance, y / distance);
    }

    /// <summary>
    /// Checks the unit against the type 20 units, skipping itself. On the first overlap it points
    /// the unit's direction straight away from that unit's centre and stops; a type 12 unit also
    /// gets traceStopTime 2. tmpPos is overwritten with the unit's position.
    /// </summary>
    public void CollisionVirus(VirusData targetData)
    {
        Dictionary<int, VirusData>.Enumerator en = _dicCollisionVirus.GetEnumerator();
        tmpPos = targetData.obj.localPosition;
        while (en.MoveNext())
        {
            VirusData virus = en.Current.Value;
            if (virus.id == targetData.id)
            {
                continue;
            }
            if (Vector3.Distance(tmpPos, virus.obj.localPosition) > virus.GetCurRadius() + targetData.GetCurRadius())
            {
                continue;
            }
            if (targetData.nType == 12)
            {
                targetData.traceStopTime = 2f;
            }
            targetData.SetMoveDir(GetDirection(virus.obj.localPosition, tmpPos));
            return;
        }
    }

    /// <summary>
    /// Finds the live unit above minPosY, other than expectID, with the lowest current health. The
    /// first match seeds the comparison, and only a Compare result of -1 replaces it, so ties keep
    /// the earlier unit. If nothing matched, idx stays 0 and GetVirus(0) is returned.
    /// </summary>
    public VirusData GetSmallestVirus(int expectID, float minPosY)
    {
        int idx = 0;
        BigNumber value = null;
        Dictionary<int, VirusData>.Enumerator en = _dicVirus.GetEnumerator();
        while (en.MoveNext())
        {
            VirusData virus = en.Current.Value;
            if (virus.IsDead() || virus.id == expectID)
            {
                continue;
            }
            if (virus.obj.localPosition.y <= minPosY)
            {
                continue;
            }
            if (idx == 0)
            {
                idx = virus.id;
                value = virus.blood;
            }
            else if (virus.blood.Compare(value) == -1)
            {
                idx = virus.id;
                value = virus.blood;
            }
        }
        return GetVirus(idx);
    }

    /// <summary>
    /// Same scan as GetSmallestVirus, but keeps the highest bloodHole, the health the unit was
    /// created with, not the current health.
    /// </summary>
    public VirusData GetBiggestVirus(int expectID, float minPosY)
    {
        int idx = 0;
        BigNumber value = BigNumber.New("0");
        Dictionary<int, VirusData>.Enumerator en = _dicVirus.GetEnumerator();
        while (en.MoveNext())
        {
            VirusData virus = en.Current.Value;
            if (virus.IsDead() || virus.id == expectID)
            {
                continue;
            }
            if (virus.obj.localPosition.y <= minPosY)
            {
                continue;
            }
            if (idx == 0)
            {
                idx = virus.id;
                value = virus.bloodHole;
            }
            else if (virus.bloodHole.Compare(value) == 1)
            {
                idx = virus.id;
                value = virus.bloodHole;
            }
        }
        return GetVirus(idx);
    }

    /// <summary>
    /// Tracks two nearest candidates closer than maxDistance, one at or above minPosY and one
    /// below, and returns the upper one when it exists. Units of expectType and the three given ids
    /// are skipped. With expectFullBlood, only damaged units count: a unit with noBlood, or with
    /// blood not below bloodHole, is skipped.
    /// </summary>
    public VirusData GetNearestVirus(Vector3 selfPos, float maxDistance, float minPosY, bool expectFullBlood, int expectType, int id1, int id2, int id3)
    {
        VirusData value1 = null;
        VirusData value2 = null;
        float tmpdistance1 = 0;
        float distance1 = maxDistance;
        float distance2 = maxDistance;
        int tmpID = 0;
        Dictionary<int, VirusData>.Enumerator en = _dicVirus.GetEnumerator();
        while (en.MoveNext())
        {
            VirusData virus = en.Current.Value;
            tmpID = virus.id;
            if (virus.IsDead() || virus.nType == expectType || tmpID == id1 || tmpID == id2 || tmpID == id3)
            {
                continue;
            }
            tmpdistance1 = Vector3.Distance(selfPos, virus.obj.localPosition);
            if (tmpdistance1 >= maxDistance)
            {
                continue;
            }
            if (virus.obj.localPosition.y >= minPosY)
            {
                if (tmpdistance1 >= distance1)
                {
                    continue;
                }
                if (expectFullBlood)
                {
                    if (virus.noBlood || virus.blood.Compare(virus.bloodHole) != -1)
                    {
                        continue;
                    }
                    distance1 = tmpdistance1;
                    value1 = virus;
                }
                else
                {
                    distance1 = tmpdistance1;
                    value1 = virus;
                }
            }
            else if (virus.obj.localPosition.y < minPosY)
            {
                if (tmpdistance1 >= distance2)
                {
                    continue;
                }
                if (expectFullBlood)
                {
                    if (virus.noBlood || virus.blood.Compare(virus.bloodHole) != -1)
                    {
                        continue;
                    }
                    distance2 = tmpdistance1;
                    value2 = virus;
                }
                else
                {
                    distance2 = tmpdistance1;
                    value2 = virus;
                }
            }
        }
        if (value1 != null)
        {
            return value1;
        }
        return value2;
    }

    /// <summary>
    /// Picks by gold among live units at or above minPosY. Inside the band up to maxPosY, the first
    /// unit with gold at most smallestRate is returned at once; otherwise the lowest gold under
    /// 9999 is kept. Above the band, a unit replaces the fallback when its gold is at most
    /// smallestRate or below the fallback's gold. The in-band pick is preferred, so smallestRate 10
    /// with in-band golds 30 and 20 yields the unit with 20.
    /// </summary>
    public VirusData GetRateSmallestVirus(float minPosY, float maxPosY, int smallestRate)
    {
        VirusData value1 = null;
        VirusData value2 = null;
        int rate1 = 9999;
        int rate2 = 9999;
        Dictionary<int, VirusData>.Enumerator en = _dicVirus.GetEnumerator();
        while (en.MoveNext())
        {
            VirusData virus = en.Current.Value;
            if (virus.IsDead())
            {
                continue;
            }
            if (virus.obj.localPosition.y < minPosY)
            {
                continue;
            }
            if (virus.obj.localPosition.y <= maxPosY)
            {
                if (virus.gold <= smallestRate)
                {
                    value1 = virus;
                    return value1;
                }
                if (virus.gold >= rate1)
                {
                    continue;
                }
                rate1 = virus.gold;
                value1 = virus;
                continue;
            }
            if (virus.gold > smallestRate && virus.gold >= rate2)
            {
                continue;
            }
            value2 = virus;
            rate2 = virus.gold;
        }
        if (value1 != null)
        {
            return value1;
        }
        return value2;
    }

    /// <summary>
    /// Within minPosY to maxPosY, returns the first live unit with gold at least biggestRate,
    /// otherwise the one with the highest gold. Units with gold 0 or less are never picked, and
    /// null means none qualified.
    /// </summary>
    public VirusData GetRateBiggestVirus(float minPosY, float maxPosY, int biggestRate)
    {
        VirusData value = null;
        int rate = 0;
        Dictionary<int, VirusData>.Enumerator en = _dicVirus.GetEnumerator();
        while (en.MoveNext())
        {
            VirusData virus = en.Current.Value;
            if (virus.IsDead())
            {
                continue;
            }
            if (virus.obj.localPosition.y < minPosY)
            {
                continue;
            }
            if (virus.obj.localPosition.y > maxPosY)
            {
                continue;
            }
            if (virus.gold >= biggestRate)
            {
                value = virus;
                return value;
            }
            if (virus.gold <= rate)
            {
                continue;
            }
            rate = virus.gold;
            value = virus;
        }
        return value;
    }

    /// <summary>
    /// Returns the first live unit in the y band met while enumerating _dicVirus, or null.
    /// </summary>
    public VirusData GetVirusRandom(float minPosY, float maxPosY)
    {
        Dictionary<int, VirusData>.Enumerator en = _dicVirus.GetEnumerator();
        while (en.MoveNext())
        {
            VirusData virus = en.Current.Value;
            if (virus.IsDead())
            {
                continue;
            }
            if (virus.obj.localPosition.y < minPosY)
            {
                continue;
            }
            if (virus.obj.localPosition.y > maxPosY)
            {
                continue;
            }
            return virus;
        }
        return null;
    }

    /// <summary>
    /// Returns the first live, hurtable unit whose circle contains pos; the x and y offsets reject
    /// far units before the distance is computed.
    /// </summary>
    public VirusData GetCollisionVirus(Vector3 pos)
    {
        BigNumber value = BigNumber.New("0");
        Dictionary<int, VirusData>.Enumerator en = _dicVirus.GetEnumerator();
        while (en.MoveNext())
        {
            VirusData virus = en.Current.Value;
            if (virus == null || virus.obj == null || virus.IsDead() || virus.IsUnHurt())
            {
                continue;
            }
            float radius = virus.GetCurRadius();
            if (Mathf.Abs(virus.obj.localPosition.x - pos.x) > radius)
            {
                continue;
            }
            if (Mathf.Abs(virus.obj.localPosition.y - pos.y) > radius)
            {
                continue;
            }
            if (Vector3.Distance(virus.obj.localPosition, pos) > radius)
            {
                continue;
            }
            return en.Current.Value;
        }
        return null;
    }

    /// <summary>
    /// Raises both the battle total and the remaining health.
    /// </summary>
    public void AddTotalBlood(BigNumber addValue)
    {
        _totalBlood.Add(addValue);
        _lastBlood.Add(addValue);
    }

    /// <summary>
    /// Sets the unit's health from the given string, applies Des with bigValue2, refreshes its
    /// color and health text, and adds the result to both battle totals.
    /// </summary>
    public void InitBloodByParentBlood(VirusData data, string blood)
    {
        data.blood.SetValue(blood);
        data.blood.Des(bigValue2, false);
        data.UpdateColor();
        data.bloodText.ShowBlood(data.blood);
        AddTotalBlood(data.blood);
    }

    /// <summary>
    /// Resets the class for the next battle: multipliers go back to 1, transforms are dropped, and
    /// every unit in _dicVirus is marked InDeath and destroyed. All unit, removal and tracking
    /// collections are emptied. Templates and the template root are kept, so later battles skip
    /// reloading them.
    /// </summary>
    public void Clear()
    {
        speedRate = 1f;
        scaleRate = 1f;
        tfVirusRoot = null;
        tfPlain = null;
        _waittingList.Clear();
        _waittingSummoning.Clear();
        _waittingToShow.Clear();
        Dictionary<int, VirusData>.Enumerator en = _dicVirus.GetEnumerator();
        while (en.MoveNext())
        {
            VirusData virus = en.Current.Value;
            virus.state = VirusState.InDeath;
            virus.Destroy();
        }
        _dicVirus.Clear();
        _dicCollisionVirus.Clear();
        _virusToRemove.Clear();
        _virusToRemoveLocal.Clear();
        DianShiChengJinClear();
        tmpData = null;
        undeadState = 0;
        bottomRebound = false;
    }
}
