/*
 * Runs pooled skill bullets and their explode effects for several weapon behaviours.
 * UpdatePerFrame walks the active bullet list once per frame and picks a movement or attack
 * routine from each bullet's nFlyType. Those routines read the shared tmpData field rather than
 * taking a parameter, and they queue finished bullets in _tmpList, which is recycled to the queue
 * pool after the loop. Explode effects have their own per-type pools, plus a per-type active
 * dictionary that AddComplete rebuilds from one shared added-list. The black-hole and spinning-saw
 * sequences are chains of DOTween tweens whose callbacks start the next step; each tween is
 * registered through AddTweener so that pausing and clearing can reach it. Init must supply the
 * VirusSys before any update, because all collision and damage goes through it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using SLua;
using UI.Controller;
using UnityEngine;
using Random = System.Random;

/// <summary>
/// SLua generates a binding for this class, so Lua scripts can create it and call its public
/// members and fields directly.
/// </summary>
[CustomLuaClass]
public class SkillBulletSys
{
    /// <summary>
    /// Holds a list count taken before an index loop. Loops run up to this snapshot, so bullets
    /// appended to the list during a pass are not visited until the next call.
    /// </summary>
    private int tmpCount;

    /// <summary>
    /// Lua parameter component fetched from UIManager. CollisionCallback writes each bullet's hit
    /// list into it just before calling into Lua.
    /// </summary>
    private ComponentData paramData;
    /// <summary>
    /// The bullet the current per-frame routine works on. FollowMissile, MoveWithReflect,
    /// FlashSphere and the other helpers read it instead of taking a parameter, so it must be set
    /// before they run. GetOne, GetVirtualOne and GetVirtualAirHead also overwrite it whenever they
    /// build a new bullet.
    /// </summary>
    private SkillBulletData tmpData;
    /// <summary>
    /// Scratch explode reference, overwritten by GetExplodeOne, FlashSphere and ExplodeClear.
    /// </summary>
    private SkillExplodeData tmpExplodeData;
    /// <summary>
    /// Root object for pooled bullets. InitPool creates it once at x 9999, later calls reuse it,
    /// and Clear destroys it together with everything parented under it.
    /// </summary>
    private Transform tfParent;
    /// <summary>
    /// Root object for pooled explode effects. InitExplodePool creates it the same way as the
    /// bullet root, and ExplodeClear destroys it.
    /// </summary>
    private Transform tfExplodeParent;
    /// <summary>
    /// Template that GetOne clones when the pool is empty, so InitPool must run before GetOne can
    /// build new bullets.
    /// </summary>
    private Transform tfTemplate;
    /// <summary>
    /// Collision, damage and screen-size source set by Init. Most attack routines call into it
    /// without a null check.
    /// </summary>
    private VirusSys virusSys;
    private BulletBoomSys bulletBoomSys;

    /// <summary>
    /// Power copied onto bullets and explode effects by UpdateChaoJiWuQiBuff.
    /// </summary>
    public BigNumber fuPaoHuoLi;
    public float fuPaoScale = 1;
    public float fuPaoRadius=1;

    /// <summary>
    /// Designer values whose meaning depends on the weapon. Shield cooldown uses Param1 and Param2.
    /// The black hole uses Param1 (storing ms), Param2 (lifetime ms), Param3 and Param7 (big-hole
    /// duration ms), Param4 and Param8 (big-hole radius), and Param6 and Param9 (small radius). The
    /// fireball and shield buffs read Param2 to Param7, and type 12001 reads Param1 and Param2.
    /// </summary>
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
    /// Strength level that multiplies the per-level Param terms in every radius, scale, duration
    /// and cooldown formula below.
    /// </summary>
    public int fuPaoQiangDuLevel;

    /// <summary>
    /// Seconds until the next shield refill. It counts down only while the first active bullet is a
    /// type 11 shield, and ShieldFill does nothing while it is above zero.
    /// </summary>
    float tmpShieldCoolTime;

    /// <summary>
    /// Scratch values shared by the movement helpers. Each helper overwrites the ones it uses
    /// before reading them.
    /// </summary>
    Vector3 tmpPos;
    Vector3 tmpCurDir;
    Vector3 tmpNextDir;
    float tmpSpeed;
    float tmpRadius;
    /// <summary>
    /// The fireball branch rewrites only x and y of this vector, so z keeps the 1 from this
    /// initializer and the fireball's z scale is set to 1 every frame.
    /// </summary>
    Vector3 tmpScale = Vector3.one;
    SkillBulletData tmpBulletA;
    SkillBulletData tmpBulletB;
    float tmpValueF;
    int stepType;
    Vector3 eulerAngle;
    float tmpAngle;
    Vector3 tmpMoveStep;
    /// <summary>
    /// System.Random, used only for the machine-gun flash scale. The bounce angles use
    /// UnityEngine.Random instead.
    /// </summary>
    private Random rnd = new Random();

    #region Black Hole

    /// <summary>
    /// black hole
    /// </summary>
    private List<SkillBulletData> _listSkillBullet = new List<SkillBulletData>();

    /// <summary>
    /// tweeners dictionary
    /// </summary>
    public Dictionary<int, Tweener> tweenerDic = new Dictionary<int, Tweener>();

    /// <summary>
    /// clear die tweener
    /// </summary>
    private List<int> keys = new List<int>();

    /// <summary>
    /// Time for BigHoleWaitingEnd -> Scale
    /// </summary>
    public float BigHoleWaitingEndScaleTime = 0.5f;

    /// <summary>
    /// Radius of BigHole
    /// </summary>
    public float BigHoleRadius = 50;

    /// <summary>
    /// BigHoldScale
    /// </summary>
    public float BigHoldScale = 50;

    /// <summary>
    /// ToBigholeDuration
    /// </summary>
    public float ToBigDuration = 0.5f;

    /// <summary>
    /// BigLastDuration
    /// </summary>
    public float BigLastDuration = 7f;

    /// <summary>
    /// SmallHoleRotateAngle
    /// </summary>
    public float SmallHoleRotateAngle = 3600;

    /// <summary>
    /// SmallHoleRotateDuration
    /// </summary>
    public float SmallHoleRotateDuration = 0.8f;

    /// <summary>
    /// SmallHoleScale
    /// </summary>
    public float SmallHoleScale = 25;

    /// <summary>
    /// SmallHoleScaleDuration
    /// </summary>
    public float SmallHoleScaleDuration = .5f;

    /// <summary>
    /// OuterBlackHole Fade out duration
    /// </summary>
    public float OuterFadeTime = .5f;

    /// <summary>
    /// Fade out type
    /// </summary>
    public int OuterFadeType = 1;

    /// <summary>
    /// move to center time
    /// </summary>
    public float BulletAMoveToCenterTime = 1;

    /// <summary>
    /// move to center time
    /// </summary>
    public float BulletBMoveToCenterTime = 1;

    /// <summary>
    /// over time fade duration
    /// </summary>
    public float OverTimeFadeDuration = 1;

    /// <summary>
    /// over time fade type
    /// </summary>
    public int OverTimeFadeType = 1;

    /// <summary>
    /// fade out delay duration
    /// </summary>
    public float FadeDelayDuration = 1.2f;

    /// <summary>
    /// Shoot between
    /// </summary>
    public float ShootBetween = 3f;

    /// <summary>
    /// StoringDuration
    /// </summary>
    public float StoringDuration = 2;

    /// <summary>
    /// SmallRadius: Radius of small circle
    /// </summary>
    public float SmallRadius = 1;

    /// <summary>
    /// Const OrderInLayer
    /// </summary>
    private int constOrderInLayer = -10;

    /// <summary>
    /// speed for black hole define in here
    /// </summary>
    public int blackHoleSpeed = 312;

    /// <summary>
    /// define the time of hit duration
    /// </summary>
    public int HitDuration = 100;

    /// <summary>
    /// the normal speed for bullet
    /// </summary>
    public int normalSpeed = 210;

    /// <summary>
    /// addSpeed
    /// </summary>
    public int addSpeed = 1500;

    /// <summary>
    /// SpeedAddAmount
    /// </summary>
    public int SpeedAddAmount = 312;

    /// <summary>
    /// Wing target points at air level 1 and air level 50. Action3 and
    /// UpdateSpiningSuperWeaponPerformance interpolate linearly between them from
    /// SpiningCut_airLevel.
    /// </summary>
    public float X_1 = 1.58f;
    public float Y_1 = 1.91f;
    public float X_50 = 1.822f;
    public float Y_50 = 2.088f;

    /// <summary>
    /// init bullet pool
    /// </summary>
    public void InitPool(Transform tfTpl, int count)
    {
        // The pool root is created only on the first call, so repeated InitPool calls keep the
        // same parent.
        if (tfParent == null)
        {
            tfParent = new GameObject().transform;
            tfParent.position = new Vector3(9999, 0, 0);
            tfParent.name = "SkillBulletPool";
        }

        // The shader is reset on the template before cloning, so every clone below picks up the
        // change.
        UtilTools.ResetSpriteRenderShader(tfTpl);
        tfTemplate = tfTpl;
        // Entries that were pooled before are only dropped from the queue. Their objects stay as
        // children of tfParent until Clear destroys that root.
        _pool.Clear();
        // A count of 0 leaves the pool empty. GetOne then builds each bullet on demand from
        // tfTemplate.
        for (int i = 0; i < count; i++)
        {
            SkillBulletData skillBulletData = new SkillBulletData();
            skillBulletData.obj = GameObject.Instantiate(tfTemplate).transform;
            skillBulletData.obj.name = "SkillBullet" + i;
            skillBulletData.obj.SetParent(tfParent);
            // Every bullet needs its own collisions list, because ClearCollision, CollisionVirus
            // and CollisionCallback use it without a null check.
            skillBulletData.collisions = new List<int>();
            _pool.Enqueue(skillBulletData);
        }

        // The Lua parameter component is cached here. CollisionCallback fetches it again if it is
        // still null.
        paramData = UIManager.GetLuaFuncParam();
    }

    /// <summary>
    /// Returns a pooled bullet if one exists, otherwise clones tfTemplate. Extra clones are not
    /// counted anywhere; they join the pool the first time they pass through Recovery.
    /// </summary>
    public SkillBulletData GetOne()
    {
        if (_pool.Count > 0)
        {
            return _pool.Dequeue();
        }
        else
        {
            tmpData = new SkillBulletData();
            tmpData.obj = GameObject.Instantiate(tfTemplate).transform;
            tmpData.obj.name = "SkillBullet";
            tmpData.obj.SetParent(tfParent);
            tmpData.collisions = new List<int>();
            return tmpData;
        }
    }

    /// <summary>
    /// Like GetOne, except that an empty pool yields a bare GameObject with no renderer. A
    /// non-empty pool still hands out a full template clone, so the result may or may not be
    /// visible.
    /// </summary>
    public SkillBulletData GetVirtualOne()
    {
        if (_pool.Count > 0)
        {
            return _pool.Dequeue();
        }
        else
        {
            tmpData = new SkillBulletData();
            tmpData.obj = new GameObject("SkillBullet").transform;
            tmpData.obj.SetParent(tfParent);
            tmpData.collisions = new List<int>();
            return tmpData;
        }
    }

    /// <summary>
    /// Always builds a new bare object named AirHead and never uses the pool. The result serves as
    /// the belongAirHead that MoveWithReflect bounces bullets off.
    /// </summary>
    public SkillBulletData GetVirtualAirHead()
    {
        tmpData = new SkillBulletData();
        tmpData.obj = new GameObject("AirHead").transform;
        tmpData.obj.SetParent(tfParent);
        tmpData.collisions = new List<int>();
        return tmpData;
    }

    /// <summary>
    /// Reparents the bullet to the pool root, zeroes its local position and enqueues it. State,
    /// speed and other fields are not reset, and the bullet is not removed from the active list, so
    /// callers must do both. Recycling the same bullet twice enqueues it twice.
    /// </summary>
    public void Recovery(SkillBulletData data)
    {
        data.obj.SetParent(tfParent);
        data.obj.localPosition = Vector3.zero;
        _pool.Enqueue(data);
    }

    /// <summary>
    /// Each frame, every active bullet is advanced by its nFlyType, the shield refill runs, and
    /// bullets queued in _tmpList are recycled. Helpers only queue bullets and never remove them
    /// during the loop.
    /// </summary>
    public void UpdatePerFrame()
    {
        // Snapshot count: bullets added by tween callbacks or Lua during this pass are not visited
        // until the next frame.
        tmpCount = _listSkillBullet.Count;
        for (int i = 0; i < tmpCount; i++)
        {
            tmpData = _listSkillBullet[i];
            // Type 1 flies straight. For example, dir (0, 1) at speed 500 with deltaTime 0.02
            // moves 10 units up.
            if (tmpData.nFlyType == 1)
            {
                tmpData.obj.localPosition += tmpData.dir * tmpData.speed * Time.deltaTime;
                // A bullet leaves once it is fully past the top edge (y above 640 + radius) or its
                // attack count, decremented in CollisionVirus, reaches 0. A queued bullet still
                // moves until the end of the frame.
                if (tmpData.obj.localPosition.y > 640 + tmpData.radius)
                {
                    _tmpList.Add(tmpData);
                }
                else if (tmpData.nAttackCount <= 0)
                { //击次数到了(子弹的弹跳)
                    _tmpList.Add(tmpData);
                }

                // Mathf.Abs sets the sign instead of flipping it, so a bullet that stays inside
                // the edge zone for several frames does not bounce back and forth. For example, at
                // x -300 with radius 30, -300 < -290 turns dir.x -0.5 into 0.5.
                if (tmpData.obj.localPosition.x < -320 + tmpData.radius)
                {
                    tmpData.dir.x = Mathf.Abs(tmpData.dir.x);
                }
                else if (tmpData.obj.localPosition.x > 320 - tmpData.radius)
                {
                    tmpData.dir.x = -Mathf.Abs(tmpData.dir.x);
                }
            }
            else if (tmpData.nFlyType == 2)
            { //追踪导弹（008）
                FollowMissile();
            }
            else if (tmpData.nFlyType == 3)
            { //回弹型
                MoveWithReflect();
            }
            else if (tmpData.nFlyType == 4)
            { //黑洞子弹

                BlackHoleMove();
            }
            else if (tmpData.nFlyType == 5)
            { //电锯副炮

                SpiningCutMove();
            }
            else if (tmpData.nFlyType == 99)
            {
                // Type 99 only follows its bind transform and never ends by itself.
                tmpData.obj.position = tmpData.bind.position;
            }
            else if (tmpData.nFlyType == 6)
            { //闪电球
                FlashSphere();

            }
            else if (tmpData.nFlyType == 7)
            {//机关枪特效
                JiguanAttackEffect();
            }
            else if (tmpData.nFlyType == 10)
            {//火球发射器
                // Type 10 fireball: passTime is counted down as remaining flight time, and the
                // explosion happens once it reaches zero.
                if (tmpData.passTime <= 0)
                {
                    // The explode effect is found by the bullet's id in the type 1 active list.
                    // Setting state to 2 makes this branch run once, and FireBallEjector then
                    // deals the damage in the same frame.
                    SkillExplodeData explodeData = GetExplodeByID(tmpData.id, 1);
                    if (explodeData != null && tmpData.state != 2)
                    {
                        tmpData.state = 2;
                        tmpData.obj.gameObject.SetActive(false);
                        explodeData.obj.gameObject.SetActive(true);
                        explodeData.obj.localPosition = tmpData.obj.localPosition;
                        PListMonoSpriteRender playEffect = explodeData.obj.GetComponent<PListMonoSpriteRender>();
                        playEffect.iParam = explodeData.id;
                        playEffect.Play(true, 1);
                        // The finish callback gets the explode's id through iParam and looks it up
                        // again, so it does not depend on tmpData, which will point at another
                        // bullet by then.
                        playEffect.onFinish = delegate (GameObject go, int iParam)
                        {
                            SkillExplodeData tmpExplodeData = GetExplodeByID(iParam, 1);
                            if (tmpExplodeData != null)
                            {
                                Recovery(tmpExplodeData, 1);
                                Del(tmpExplodeData, 1);
                            }
                        };
                    }
                    else
                    {
                        // With no matching explode, or when already exploded, the fireball is only
                        // hidden. FireBallEjector still acts on state 2 this frame.
                        tmpData.state = 2;
                        tmpData.obj.gameObject.SetActive(false);
                    }
                }
                else
                {
                    tmpData.passTime -= Time.deltaTime;
                    tmpData.obj.localPosition += tmpData.dir * tmpData.speed * Time.deltaTime;
                    // The fireball is dropped only once it is fully outside the side or top edges.
                    // Its explode effects go back to their pools.
                    if (tmpData.obj.localPosition.x < -320 - tmpData.radius || tmpData.obj.localPosition.x > 320 + tmpData.radius || tmpData.obj.localPosition.y > 640 + tmpData.radius)
                    {
                        _tmpList.Add(tmpData);
                        ClearExplodeData();
                    }

                    // Scale grows linearly by scaleSpeed per second. For example, a scale of 1
                    // with scaleSpeed 0.5 reaches 1.5 after one second.
                    tmpScale.x = tmpData.obj.localScale.x + tmpData.scaleSpeed * Time.deltaTime;
                    tmpScale.y = tmpData.obj.localScale.y + tmpData.scaleSpeed * Time.deltaTime;
                    tmpData.obj.localScale = tmpScale;
                }

                // Runs for every fireball each frame, but acts only in the frame its state is 2.
                FireBallEjector();
            }
            else if (tmpData.nFlyType == 11) //护盾
            {
                ShieldAttack();
            }
        }

        if (_listSkillBullet.Count > 0)
        {
            SkillBulletData bullet = _listSkillBullet[0];
            // The refill and its cooldown depend only on the first active bullet being a type 11
            // shield.
            if (bullet.nFlyType == 11) //护盾
            {
                ShieldFill();
                tmpShieldCoolTime -= Time.deltaTime;
            }
        }

        // Finished bullets are taken out of the active list and returned to the pool only after
        // the update loop. Removing them inside the loop would shift the indices the loop is still
        // using. Shots queued between frames (JiguanShoot) are recycled here too, each once.
        tmpCount = _tmpList.Count;
        if (tmpCount > 0)
        {
            for (int i = 0; i < tmpCount; i++)
            {
                tmpData = _tmpList[i];
                if (_listSkillBullet.Remove(tmpData))
                    Recovery(tmpData);
            }
        }
        _tmpList.Clear();
    }

    /// <summary>
    /// Moves curValue toward targetValue by at most stepValue. stepType is -1 when decreasing, 1
    /// when increasing, 2 when clamped onto the target, and 0 inside the 0.01 dead band, where the
    /// value is returned unchanged. For example, (0, 30, 5) gives 5 with type 1, and (28, 30, 5)
    /// overshoots to 33, so it is clamped to 30 with type 2.
    /// </summary>
    float StepValue(float curValue, float targetValue, float stepValue, out int stepType)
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

    public void FlyToTargetPos(Transform tfFly, Vector3 targetPos, float fRotateSpeed, float fMoveSpeed)
    {
        // The angle is measured between the two position vectors as seen from the origin, not
        // between the current heading and the target. Vector3.Angle is in 0..180, so the turn
        // below is always a positive z rotation.
        tmpAngle = Vector3.Angle(tfFly.localPosition, targetPos);
        // Turns by at most fRotateSpeed per second. For example, an angle of 40 at speed 90 with
        // deltaTime 0.1 adds 9 degrees this frame.
        tmpAngle = StepValue(0, tmpAngle, fRotateSpeed * Time.deltaTime, out stepType);
        eulerAngle = tfFly.localEulerAngles;
        eulerAngle.z += tmpAngle;
        tfFly.localEulerAngles = eulerAngle;

        tmpMoveStep = tfFly.up * fMoveSpeed * Time.deltaTime;
        // Snaps onto the target only when this step covers the remaining distance on both x and y.
        // Otherwise it moves a full step along the object's up axis.
        if (Mathf.Abs(tmpMoveStep.x) >= Mathf.Abs(targetPos.x - tfFly.localPosition.x) && Mathf.Abs(tmpMoveStep.y) >= Mathf.Abs(targetPos.y - tfFly.localPosition.y))
        {
            tfFly.localPosition = targetPos;
        }
        else
        {
            tfFly.localPosition = tfFly.localPosition + tmpMoveStep;
        }
    }

    /// <summary>
    /// Returns the current bullet's explode effects to their type pools. It then clears the whole
    /// per-type active dictionary, so GetExplodeByID returns null for every bullet until
    /// AddComplete rebuilds it.
    /// </summary>
    void ClearExplodeData()
    {
        if (tmpData.skillExplodeDatas.Count != 0)
        {
            for (int i = 0; i < tmpData.skillExplodeDatas.Count; i++)
            {
                Recovery(tmpData.skillExplodeDatas[i], tmpData.skillExplodeDatas[i].Type);
            }
            tmpData.skillExplodeDatas.Clear();
            _dicskillExplodeDatas.Clear();
        }
    }

    /// <summary>
    /// A shield has a layer slot "1" and a second slot "2" under bind. State 0 is empty, 1 means
    /// the first layer is flying in, 2 means one layer, 3 means the second layer is flying in, and
    /// 4 means two layers. A refill first looks for an empty shield, then for a one-layer shield
    /// whose slot 2 is free.
    /// </summary>
    void ShieldFill()
    {
        if (tmpShieldCoolTime > 0)
        {
            return;
        }

        SkillBulletData tmp = null;
        for (int i = 0; i < _listSkillBullet.Count; i++)
        {
            SkillBulletData data = _listSkillBullet[i];
            if (data.state == 0)
            {
                // Find returns null if the bind has no child named "1", and the next line would
                // then throw. Every shield bind must carry both slots.
                Transform lTf = data.bind.Find("1");
                if (!lTf.gameObject.activeSelf)
                {
                    tmp = data;
                    break;
                }
            }
        }

        if (tmp == null)
        {
            for (int i = 0; i < _listSkillBullet.Count; i++)
            {
                SkillBulletData data = _listSkillBullet[i];
                if (data.state == 2 || data.state == 1)
                {
                    Transform lTf = data.bind.Find("2");
                    if (!lTf.gameObject.activeSelf)
                    {
                        tmp = data;
                        break;
                    }
                }
            }
        }

        if (tmp != null)
        {
            Transform tf = tmp.bind.Find("1");
            // The flying layer is a clone of slot 1. It starts at the position of bind's
            // grandparent and tweens into its slot over 0.5 seconds.
            Transform shieldTf = GameObject.Instantiate(tf);
            shieldTf.SetParent(tmp.bind);
            shieldTf.localRotation = tf.localRotation;
            shieldTf.localScale = tf.localScale;
            shieldTf.position = tmp.bind.parent.parent.position;
            shieldTf.gameObject.SetActive(true);
            if (tmp.state == 0)
            {
                tmp.state = 1;
                UIManager.CallLuaFuncParam("FuPao:UpdateBulletPos");
                // Cooldown in seconds is (Param1 - (level - 1) * Param2) / 1000. For example, 3000
                // and 200 at level 3 give 2.6 seconds.
                tmpShieldCoolTime = (SkillBullet_Param1 - (fuPaoQiangDuLevel - 1) * SkillBullet_Param2) / 1000f;
                Tweener moveTween = shieldTf.DOLocalMove(tmp.bind.Find("1").localPosition, 0.5f);
                // The tween carries the bullet id and the clone. The completion callback uses them
                // to find the bullet again through GetByID and to destroy the clone.
                moveTween.id = tmp.id;
                moveTween.target = shieldTf.gameObject;
                moveTween.onComplete = delegate
                {
                    SkillBulletData data = GetByID((int)moveTween.id);
                    Transform tf2 = data.bind.Find("1");
                    tf2.gameObject.SetActive(true);
                    GameObject tmpObj = (GameObject)moveTween.target;
                    tmpObj.SetActive(false);
                    GameObject.DestroyImmediate((GameObject)moveTween.target);
                    // The guard raises state 1 to 2 but never lowers a shield that reached 3 or 4
                    // while the layer was in flight.
                    if (data.state < 2)
                    {
                        data.state = 2;
                    }
                };
            }
            else if (tmp.state == 1 || tmp.state == 2)
            {
                tmp.state = 3;
                UIManager.CallLuaFuncParam("FuPao:UpdateBulletPos");
                tmpShieldCoolTime = (SkillBullet_Param1 - (fuPaoQiangDuLevel - 1) * SkillBullet_Param2) / 1000f;
                // If a hit has cleared slot 1 in the meantime, the second layer fills slot 1;
                // otherwise it fills slot 2.
                Tweener moveTween = shieldTf.DOLocalMove(!tf.gameObject.activeSelf ? tmp.bind.Find("1").localPosition : tmp.bind.Find("2").localPosition, 0.5f);
                moveTween.id = tmp.id;
                moveTween.target = shieldTf.gameObject;
                moveTween.onComplete = delegate
                {
                    SkillBulletData data = GetByID((int)moveTween.id);
                    GameObject tmpObj = (GameObject)moveTween.target;
                    tmpObj.SetActive(false);
                    GameObject.DestroyImmediate((GameObject)moveTween.target);
                    Transform tf1 = data.bind.Find("1");
                    Transform tf2 = data.bind.Find("2");
                    // On arrival the layer goes into whichever slot is still empty. Filling slot 2
                    // means the shield now holds two layers.
                    if (!tf1.gameObject.activeSelf)
                    {
                        tf1.gameObject.SetActive(true);
                        if (data.state < 2)
                        {
                            data.state = 2;
                        }
                    }
                    else if (tf1.gameObject.activeSelf)
                    {
                        tf2.gameObject.SetActive(true);
                        data.state = 4;
                    }
                };
            }
        }
    }

    /// <summary>
    /// Shields follow their bind. Only shields with at least one layer in place (state 2 or higher)
    /// collide, and each hit peels one layer before every touching virus is knocked back and
    /// damaged.
    /// </summary>
    void ShieldAttack()
    {
        tmpData.obj.position = tmpData.bind.position;
        if (tmpData.state < 2)
        {
            return;
        }

        // One circle test at the shield's local position gives every overlapping virus id for this
        // frame.
        List<int> collision = virusSys.CircularCollision(tmpData.obj.localPosition.x, tmpData.obj.localPosition.y, tmpData.radius);
        if (collision.Count > 0)
        {
            // Pulls a hit effect from the type 1 explode pool. If no template was registered for
            // type 1, GetExplodeOne throws.
            SkillExplodeData explode = GetExplodeOne(1);
            if (explode != null)
            {
                SkillBulletData bullet = GetByID(tmpData.id);
                // Peeling: 4 (two layers) drops to 2, 2 drops to 0 and tells Lua, and 3 (one layer
                // plus a second in flight) drops to 1.
                if (bullet.state == 4)
                {
                    bullet.bind.Find("1").gameObject.SetActive(true);
                    bullet.bind.Find("2").gameObject.SetActive(false);
                    bullet.state = 2;
                }
                else if (bullet.state == 2)
                {
                    bullet.bind.Find("1").gameObject.SetActive(false);
                    bullet.bind.Find("2").gameObject.SetActive(false);
                    bullet.state = 0;
                    UIManager.CallLuaFuncParam("FuPao:UpdateBulletPos");
                }
                else if (bullet.state == 3)
                {
                    bullet.bind.Find("1").gameObject.SetActive(false);
                    bullet.bind.Find("2").gameObject.SetActive(false);
                    bullet.state = 1;
                }

                // The explode takes the bullet's id. GetExplodeByID(id, 1) later finds the first
                // explode registered under that id.
                explode.id = tmpData.id;
                tmpData.SetSkillExplodeData(explode);
                // Add appends to the shared added-list, and AddComplete copies that whole list
                // into the type 1 active list. Both calls are needed before GetExplodeByID can see
                // this effect.
                Add(explode, 1);
                AddComplete(1);
                explode.obj.SetParent(tmpData.bind);
                explode.obj.gameObject.SetActive(true);
                // The effect is parented to the shield's bind at a fixed local offset, scale and
                // rotation, so it moves and turns with the shield.
                explode.obj.localPosition = new Vector3(90, 0, 0);
                explode.obj.localScale = new Vector3(5f, 5f, 5f);
                explode.obj.localRotation = Quaternion.Euler(0, 0, -90);
                PListMonoSpriteRender playEffect = explode.obj.GetComponent<PListMonoSpriteRender>();
                // ComponentData carries the explode id to the finish callback, which receives only
                // the GameObject.
                ComponentData com = explode.obj.gameObject.GetComponent<ComponentData>();
                if (com == null)
                {
                    com = explode.obj.gameObject.AddComponent<ComponentData>();
                }
                com.Id = explode.id;
                playEffect.Play(true, 1);
                playEffect.onFinish = delegate (GameObject go, int iParam)
                {
                    int id = go.GetComponent<ComponentData>().Id;
                    SkillExplodeData tmpExplodeData = GetExplodeByID(id, 1);
                    Recovery(tmpExplodeData, 1);
                    Del(tmpExplodeData, 1);
                    // Out of the added list too, so the next snapshot does not bring it back.
                    _listskillExplodeDatas.Remove(tmpExplodeData);
                };
            }
        }

        // Each virus is pushed directly away from the shield centre, and its aliveTime is reset to
        // 0.
        foreach (int id in collision)
        {
            VirusData danger = virusSys.GetVirus(id);
            Vector3 dir = virusSys.GetDirection(tmpData.obj.localPosition, danger.obj.localPosition);
            danger.aliveTime = 0f;
            danger.SetMoveDir(dir);
            // Type 25 viruses also stop tracing for 2 seconds.
            if (danger.nType == 25)
            { //2.0移动是随机的，如果是跟踪类的，被撞击晕眩2秒
                danger.traceStopTime = 2f;
            }
            //判断是否已经1格/秒了
            if (danger.GetSpeedReal() * virusSys.GetSpeedRate() > 4)
            {
                danger.curSpeed = danger.GetSpeedReal() * virusSys.GetSpeedRate();
            }
            else
            {
                danger.curSpeed = 4;
            }

            virusSys.UpdateBlood(danger, tmpData.power);
            if (danger != null)
            {
                virusSys.BulletHitVirus(danger, 0);
            }
        }
    }

    /// <summary>
    /// Runs after the fireball branch in the same frame. On the frame the fireball reached state 2
    /// it damages every virus inside each explode radius, then moves to state 3 and queues the
    /// bullet, so the damage lands exactly once.
    /// </summary>
    void FireBallEjector()
    {
        if (tmpData.state == 2)
        {
            tmpData.state = 3;
            foreach (SkillExplodeData explodeData in tmpData.skillExplodeDatas)
            {
                List<int> collision = virusSys.CircularCollision(tmpData.obj.localPosition.x, tmpData.obj.localPosition.y, explodeData.radius);
                foreach (int id in collision)
                {
                    VirusData danger = virusSys.GetVirus(id);
                    virusSys.UpdateBlood(danger, explodeData.power);
                    virusSys.BulletHitVirus(danger, 0);
                }
            }

            _tmpList.Add(tmpData);
        }
    }

    /// <summary>
    /// Lightning sphere. In state 4 each explode effect is pinned to the virus whose id it carries,
    /// holds that virus still, and restores its speed once lasttime has passed. The bullet is
    /// queued when no effects remain.
    /// </summary>
    void FlashSphere()
    {
        if (tmpData.state == 4)
        {
            for (int i = 0; i < tmpData.skillExplodeDatas.Count; i++)
            {
                tmpExplodeData = tmpData.skillExplodeDatas[i];
                if (tmpExplodeData.isUpdate)
                {
                    tmpExplodeData.passtime += Time.deltaTime;
                    VirusData virus = virusSys.GetVirus(tmpExplodeData.id);
                    // If the virus is gone, its effect is released at once, and no speed needs
                    // restoring.
                    if (virus == null)
                    {
                        Del(tmpExplodeData, 2);
                        Recovery(tmpExplodeData, 2);
                        tmpData.skillExplodeDatas.Remove(tmpExplodeData);
                    }
                    else
                    {
                        tmpExplodeData.obj.transform.localPosition = virus.obj.localPosition;
                        // The effect follows the virus and is scaled to 1/50 of the virus scale.
                        // For example, a virus at scale 100 gets an effect at scale 2.
                        tmpExplodeData.obj.transform.localScale = virus.obj.localScale / 50;
                        virus.moveSpeed = 0;
                        if (tmpExplodeData.passtime >= tmpExplodeData.lasttime)
                        {
                            virus.moveSpeed = tmpExplodeData.speed;

                            Del(tmpExplodeData, 2);
                            Recovery(tmpExplodeData, 2);
                            tmpData.skillExplodeDatas.Remove(tmpExplodeData);
                        }
                    }
                }
            }

            if (tmpData.skillExplodeDatas.Count == 0)
            {
                _tmpList.Add(tmpData);
                ClearExplodeData();
            }
        }

        // In flight the sphere moves dir * speed every frame without deltaTime, so speed here is
        // in units per frame.
        if (tmpData.state == 1) //子弹运行状态
        {
            tmpData.obj.localPosition += tmpData.dir * tmpData.speed;
            if (tmpData.obj.localPosition.x < -320 - tmpData.radius || tmpData.obj.localPosition.x > 320 + tmpData.radius || tmpData.obj.localPosition.y > 640 + tmpData.radius)
            {
                _tmpList.Add(tmpData);
                ClearExplodeData();
            }
        }
    }

    /// <summary>
    /// The missile waits 0.3 seconds, then flies straight until it latches onto the biggest virus,
    /// and after AccelerationPeriod steers toward that target. Each step is dir * passTime * speed,
    /// so with passTime still growing the distance per frame keeps increasing.
    /// </summary>
    void FollowMissile()
    {
        tmpData.passTime += Time.deltaTime;
        // For the first 0.3 seconds after launch the missile does not move at all.
        if (tmpData.passTime < 0.3)
        {
            return;
        }

        VirusData biggest = virusSys.GetBiggestVirus(0, -9999);

        // Without a target it keeps its launch direction and latches onto the biggest virus the
        // first time one is found.
        if (tmpData.tarGo == null)
        {
            tmpData.obj.localPosition += tmpData.dir * tmpData.passTime * tmpData.speed;
            if (biggest != null)
            {
                tmpData.tarGo = biggest.obj.gameObject;
            }

            if (tmpData.obj.localPosition.x < -320 - tmpData.radius || tmpData.obj.localPosition.x > 320 + tmpData.radius || tmpData.obj.localPosition.y > 640 + tmpData.radius)
            {
                _tmpList.Add(tmpData);
                ClearExplodeData();
            }
        }
        else
        {
            Vector3 targetDir;
            // During AccelerationPeriod the missile keeps its heading, even when it already has a
            // target.
            if (tmpData.passTime < tmpData.AccelerationPeriod && tmpData.tarGo != null)
            {
                targetDir = tmpData.dir;
            }
            else
            {
                targetDir = (tmpData.tarGo.transform.position - tmpData.obj.transform.position).normalized;
            }

            float angle = Vector3.Angle(tmpData.dir, targetDir);
            // angleTime is how long the turn would take at AngleSpeed. The Slerp factor passTime /
            // angleTime is clamped to 1 by Slerp. For example, an angle of 90 at AngleSpeed 180
            // gives 0.5, so with passTime 1 the factor is 2 and the heading snaps fully onto the
            // target.
            float angleTime = (angle / tmpData.AngleSpeed);
            if (angleTime < 0.001)
            {
                tmpData.obj.localPosition +=
                    tmpData.dir * tmpData.passTime * tmpData.speed;
            }
            else
            {
                tmpData.dir =
                    Vector3.Slerp(tmpData.dir, targetDir,
                        tmpData.passTime / angleTime).normalized;
                // Vector3.Angle has no sign, so the sprite's z rotation is negated for headings
                // that point right.
                if (tmpData.dir.x > 0)
                {
                    tmpData.obj.transform.localEulerAngles = new Vector3(0, 0, -Vector3.Angle(Vector3.up, tmpData.dir));
                }
                else
                {
                    tmpData.obj.transform.localEulerAngles = new Vector3(0, 0, Vector3.Angle(Vector3.up, tmpData.dir));
                }
            }

            tmpData.obj.localPosition +=
                tmpData.dir * tmpData.passTime * tmpData.speed;
            // In state 2 the missile deals area damage with every explode radius around its
            // position, then is queued.
            if (tmpData.state == 2)
            {
                foreach (SkillExplodeData explodeData in tmpData.skillExplodeDatas)
                {
                    List<int> collision = virusSys.CircularCollision(tmpData.obj.localPosition.x,
                        tmpData.obj.localPosition.y,
                        explodeData.radius);

                    foreach (int id in collision)
                    {
                        VirusData danger = virusSys.GetVirus(id);
                        virusSys.UpdateBlood(danger, explodeData
                            .power);
                        virusSys.BulletHitVirus(danger, 0);
                    }
                }

                _tmpList.Add(tmpData);
            }

            // The missile's side cull bound is ±340, which is wider than the ±320 used by the
            // other shots. One that exploded above is already queued for recycling.
            else if (tmpData.obj.localPosition.x < -340 - tmpData.radius || tmpData.obj.localPosition.x > 340 + tmpData.radius || tmpData.obj.localPosition.y > 640 + tmpData.radius)
            {
                _tmpList.Add(tmpData);
                ClearExplodeData();
            }
        }
    }

    /// <summary>
    /// 减少频繁创建对象，进行子弹释放时改为曳光弹一样的效果（6.29日修改）
    /// </summary>
    void JiguanAttackEffect()
    {
        // Machine-gun tracer: after JiguanShoot sets state 2, each explode in the waiting list
        // plays once its own passtime exceeds 0.3 * index, which staggers the flashes. The bullet
        // ends 0.6 seconds after the shot.
        if (tmpData.state == 2)
        {
            float explodeTime = 0.3f; //爆炸速度
            float radiusSpeed = 0.2f;  //增加的速度
            tmpData.passTime = tmpData.passTime + Time.deltaTime;
            for (int i = 0; i < tmpData._updateskillExplodeDatas.Count; i++)
            {
                tmpData._updateskillExplodeDatas[i].passtime = tmpData._updateskillExplodeDatas[i].passtime + Time.deltaTime;
                if (tmpData._updateskillExplodeDatas[i].passtime > (explodeTime * i))
                {
                    tmpData._updateskillExplodeDatas[i].obj.gameObject.SetActive(true);
                    // Next(1, 5) returns 1 to 4, so the flash scale is 1.4, 1.6, 1.8 or 2.0. For
                    // example, 3 gives 1.2 + 0.6 = 1.8.
                    int Randomrad = rnd.Next(1, 5);
                    tmpData._updateskillExplodeDatas[i].obj.localScale = new Vector3((Convert.ToSingle(1.2 + radiusSpeed * (Randomrad))), (Convert.ToSingle(1.2 + radiusSpeed * (Randomrad))), 1f);
                    tmpData._updateskillExplodeDatas[i].pListMonoSpriteRender = tmpData._updateskillExplodeDatas[i].obj.GetComponent<PListMonoSpriteRender>();
                    tmpData._updateskillExplodeDatas[i].pListMonoSpriteRender.bLoop = false;
                    tmpData._updateskillExplodeDatas[i].pListMonoSpriteRender.Play(true, 0);
                    // A played effect moves back to skillExplodeDatas, so ClearExplodeData can
                    // return it to the pool when the bullet ends.
                    tmpData.SetSkillExplodeData(tmpData._updateskillExplodeDatas[i]);
                    tmpData._updateskillExplodeDatas.Remove(tmpData._updateskillExplodeDatas[i]);
                }
            }
            if (tmpData.passTime > 0.6)
            {
                _tmpList.Add(tmpData);
                ClearExplodeData();
            }

        }
    }

    /// <summary>
    /// 修改机关枪逻辑：机关枪 曳光弹射出
    /// </summary>
    public void JiguanShoot()
    {
        tmpCount = _listSkillBullet.Count;
        for (int i = 0; i < tmpCount; i++)
        {
            tmpData = _listSkillBullet[i];
            // The waiting list is rebuilt on every shot, so effects left over from the previous
            // shot are not replayed.
            tmpData._updateskillExplodeDatas.Clear();

            List<int> collision = virusSys.RectCollision(tmpData.obj.localPosition.x,
                tmpData.obj.localPosition.y,
                tmpData.fightRange.x, tmpData.fightRange.y);

            foreach (int id in collision)
            {
                VirusData danger = virusSys.GetVirus(id);
                virusSys.UpdateBlood(danger, tmpData.power);
                if (danger != null)
                {
                    virusSys.BulletHitVirus(danger, 0);
                }

                for (int j = 0; j < tmpData.skillExplodeDatas.Count; j++)
                {
                    if (danger != null && Vector3.Distance(tmpData.skillExplodeDatas[j].obj.localPosition, danger.obj.transform.localPosition) < 100) //距离小于多少 连续释放
                    {
                        tmpData._updateskillExplodeDatas.Add(tmpData.skillExplodeDatas[j]);
                        tmpData.RemoveSkillExplodeData(tmpData.skillExplodeDatas[j]);
                        j = j - 1;
                    }
                }
            }

            // Every bullet enters state 2. A shot with no hits is queued at once, together with
            // its explode effects.
            tmpData.state = 2;
            if (collision.Count == 0)
            {
                _tmpList.Add(tmpData);
                ClearExplodeData();
            }
        }
    }

    /// <summary>
    /// 清除死掉的tweener
    /// </summary>
    void ClearDieTweener()
    {
        keys.Clear();
        foreach (KeyValuePair<int, Tweener> pair in tweenerDic)
        {
            Tweener tw = pair.Value;
            if (!tw.IsPlaying())
            {
                keys.Add(pair.Key);
            }
        }

        for (int i = 0; i < keys.Count; i++)
        {
            tweenerDic[keys[i]] = null;
            tweenerDic.Remove(keys[i]);
        }
    }

    /// <summary>
    /// 清除黑洞子弹相关的数据
    /// </summary>
    private void ClearBlackHoleData()
    {
        // Both DOTweenAnimation references must be set, or nothing is cleared, including the
        // tweens in tweenerDic.
        if (leftAnimation == null || rightAnimation == null)
        {
            return;
        }

        leftAnimation.DOKill();
        rightAnimation.DOKill();
        leftAnimation.transform.localScale = Vector3.one;
        rightAnimation.transform.localScale = Vector3.one;
        // tweenerDic also holds the spinning-saw tweens, so clearing the black hole kills those as
        // well.
        foreach (KeyValuePair<int, Tweener> pair in tweenerDic)
        {
            Tweener tw = pair.Value;
            tw.Kill();
        }

        tweenerDic.Clear();
        keys.Clear();
    }

    /// <summary>
    /// Every sequence tween must pass through here, so PauseAllTweener and the clear methods can
    /// reach it. The tween's hash code is the key, so registering the same tween again is ignored.
    /// Each call also prunes tweens that are no longer playing.
    /// </summary>
    public void AddTweener(Tweener tw)
    {
        if (!tweenerDic.ContainsKey(tw.GetHashCode()))
        {
            tweenerDic.Add(tw.GetHashCode(), tw);
        }

        ClearDieTweener();
    }

    /// <summary>
    /// 暂停所有黑洞子弹tween
    /// </summary>
    /// <param name="isPause"></param>
    public void PauseAllTweener(bool isPause)
    {
        // Pausing also stops the two DOTweenAnimation components. Resuming plays them forward,
        // then every tracked tween resumes.
        if (isPause)
        {
            if (leftAnimation != null)
            {
                leftAnimation.DOPause();
                rightAnimation.DOPause();
            }
        }
        else
        {
            if (rightAnimation != null)
            {
                leftAnimation.DOPlayForward();
                rightAnimation.DOPlayForward();
            }
        }

        foreach (KeyValuePair<int, Tweener> pair in tweenerDic)
        {
            Tweener tw = pair.Value;
            if (tw == null)
            {
                continue;
            }

            if (isPause)
            {
                tw.Pause();
            }
            else
            {
                tw.Play();
            }
        }
    }

    /// <summary>
    /// Puts a black hole back into its idle look and parks it at x 9999 with state 0. It stays in
    /// the active list instead of going to the pool, so GetVolidBullet can fire it again.
    /// </summary>
    private void RecycleBullet(SkillBulletData bullet)
    {
        Debug.LogError("RecycleBullet id" + bullet.id);
        bullet.obj.localPosition = new Vector3(9999, 0, 0);
        bullet.passTime = 0;
        bullet.state = 0;
        bullet.speed = 0;
        bullet.radius = 31;
        bullet.dir = Vector3.up;
        Transform fadeOutTf = bullet.obj.Find("Outer");
        Transform bigBlackHole = bullet.obj.Find("BigBlackHole");
        Transform smallHoleTf = bullet.obj.Find("SmallHole");
        fadeOutTf.GetComponent<SpriteRenderer>().color = Color.white;
        bigBlackHole.Find("Sprite").GetComponent<SpriteRenderer>().color = Color.white;
        smallHoleTf.GetComponent<SpriteRenderer>().color = Color.white;
        smallHoleTf.localScale = new Vector3(40, 40, 1);
        bigBlackHole.localScale = new Vector3(15, 15, 1);
        bigBlackHole.gameObject.SetActive(false);
        smallHoleTf.gameObject.SetActive(true);
    }

    /// <summary>
    /// on bighole animation end
    /// </summary>
    /// <param name="bullet"></param>
    private void OnBigHoleAnimationEnd(int bulletId)
    {
        // Looks the bullet up by id, because the callback runs after tmpData has moved on.
        SkillBulletData bullet = GetBulletById(bulletId);
        RecycleBullet(bullet);
    }

    /// <summary>
    /// on bighole waiting end
    /// </summary>
    /// <param name="bullet"></param>
    private void OnBigHoleWaitingEnd(int bulletId)
    {
        // After the big hole's time runs out, state 6 sets its collision radius to Param4 + level
        // * Param8 and shrinks the sprite to 0 before recycling. For example, 100 + 2 * 20 gives a
        // radius of 140.
        SkillBulletData bullet = GetBulletById(bulletId);
        bullet.state = 6;
        BigHoleRadius = SkillBullet_Param4 + fuPaoQiangDuLevel * SkillBullet_Param8;
        bullet.radius = BigHoleRadius;
        Transform bigSpriteTf = bullet.obj.Find("BigBlackHole");
        bigSpriteTf.gameObject.SetActive(true);
        Tweener tweenScaleBigHole = bigSpriteTf.DOScale(0, BigHoleWaitingEndScaleTime);
        tweenScaleBigHole.OnComplete(delegate { OnBigHoleAnimationEnd(bulletId); });
        AddTweener(tweenScaleBigHole);
    }

    /// <summary>
    /// on small hole rotate complete
    /// </summary>
    /// <param name="bullet"></param>
    private void OnRotateComplete(int bulletId)
    {
        // After the small hole's spin, state 5 swaps to the big sprite, scales it up and starts a
        // timer for how long the big hole lasts. The collision radius is not enlarged until
        // OnBigHoleWaitingEnd.
        SkillBulletData bullet = GetBulletById(bulletId);
        {
            bullet.state = 5;
            Transform smallTf = bullet.obj.Find("SmallHole");
            smallTf.gameObject.SetActive(false);
            Transform bigSpriteTf = bullet.obj.Find("BigBlackHole");
            bigSpriteTf.gameObject.SetActive(true);
            Animator animator = bigSpriteTf.Find("Sprite").GetComponent<Animator>();
            animator.speed = 2.0f;
            // The target radius is converted to a sprite scale and divided by the bullet's own
            // scale. For example, Param4 100, Param8 20 and level 2 give 140 / 50 * 38 = 106.4,
            // which becomes 53.2 at object scale 2.
            BigHoldScale = (SkillBullet_Param4 + fuPaoQiangDuLevel * SkillBullet_Param8) / 50f * 38 / bullet.obj.localScale.x;
            Tweener tweenBigHole = bigSpriteTf.DOScale(BigHoldScale, ToBigDuration);
            float myFloat = 0;
            // Seconds the big hole stays, from Param3 plus Param7 per level. For example, 5000 and
            // 500 at level 2 give 6 seconds.
            BigLastDuration = (SkillBullet_Param3 / 1000f) + fuPaoQiangDuLevel * SkillBullet_Param7 / 1000f;


            // A float tween from 0 to 1 with no other use serves as the timer, so the wait can be
            // paused and killed with the other tracked tweens.
            Tweener tweenBigHoleWaitingEnd =
                DOTween.To(() => myFloat, x => myFloat = x, 1, BigLastDuration);
            tweenBigHoleWaitingEnd.OnComplete(() => OnBigHoleWaitingEnd(bulletId));
            AddTweener(tweenBigHole);
            AddTweener(tweenBigHoleWaitingEnd);
        }
        UtilTools.PlaySoundEffect("Sounds/battle/12009/bang", 200, false);
    }

    private void OnFadeComplete(int id)
    {
        SkillBulletData bullet = GetBulletById(id);
        RecycleBullet(bullet);
    }

    /// <summary>
    /// on bullet to center complete
    /// </summary>
    /// <param name="tw"></param>
    /// <param name="bullet"></param>
    void OnMoveCenterRecycle(int bulletId)
    {
        SkillBulletData bullet = GetBulletById(bulletId);
        RecycleBullet(bullet);
    }

    SkillBulletData GetBulletById(int id)
    {
        for (int i = 0; i < _listSkillBullet.Count; i++)
        {
            if (_listSkillBullet[i].id == id)
            {
                return _listSkillBullet[i];
            }
        }

        return null;
    }


    /// <summary>
    /// on bullet to center complete
    /// </summary>
    /// <param name="tw"></param>
    /// <param name="bullet"></param>
    void OnMoveCenterComplete(int bulletId)
    {
        // The surviving hole of a merged pair spins its small sprite, grows it and fades the outer
        // ring. FastBeyond360 keeps the full SmallHoleRotateAngle instead of the shortest
        // rotation. State 4 blocks further merges and lifetime checks, and the spin's completion
        // leads to OnRotateComplete.
        SkillBulletData bullet = GetBulletById(bulletId);
        Transform tfOuter = bullet.obj.Find("Outer");
        //rotate small
        Transform tfSmall = bullet.obj.Find("SmallHole");
        Tweener tweenSmallHoleRotate =
            tfSmall.DORotate(new Vector3(0, 0, SmallHoleRotateAngle), SmallHoleRotateDuration, RotateMode.FastBeyond360);

        tweenSmallHoleRotate.OnComplete(() => OnRotateComplete(bulletId));
        Tweener tweenSmallHoleScale = tfSmall.DOScale(SmallHoleScale, SmallHoleScaleDuration);
        Tweener tweenOuterFade = UtilTools.DoSpriteRendererFadeWithReturn(tfOuter, 0f, OuterFadeTime, OuterFadeType);
        AddTweener(tweenSmallHoleRotate);
        AddTweener(tweenSmallHoleScale);
        AddTweener(tweenOuterFade);
        bullet.state = 4;
    }

    /// <summary>
    /// Applies a new radius and power to every black hole, whatever its state, and tweens each
    /// scale to radius / 30. For example, Param6 30 and Param9 2 at level 5 give radius 40 and
    /// scale 1.33.
    /// </summary>
    public void UpdateSuperWeaponPerformanceAndData(BigNumber power)
    {
        for (int i = 0; i < _listSkillBullet.Count; i++)
        {
            Debug.LogError("黑洞副炮强度 == " + fuPaoQiangDuLevel);
            SmallRadius = SkillBullet_Param6 + SkillBullet_Param9 * fuPaoQiangDuLevel;
            _listSkillBullet[i].radius = SmallRadius;
            _listSkillBullet[i].power = power;
            Tweener tmpTweener = _listSkillBullet[i].obj.DOScale(SmallRadius / 30f, .5f);
            AddTweener(tmpTweener);
        }
    }

    /// <summary>
    /// merge two touching black holes, fade out the ones that lived too long
    /// </summary>
    private void ControlBulletAnimation()
    {
        for (int i = 0; i < _listSkillBullet.Count; i++)
        {
            tmpBulletA = _listSkillBullet[i];
            if (tmpBulletA.state == 1)
            {
                for (int j = 0; j < _listSkillBullet.Count; j++)
                {
                    tmpBulletB = _listSkillBullet[j];
                    // Two flying holes merge when their circles touch. For example, holes at (0,0)
                    // and (50,0), each with radius 30, are 50 apart, which is within 60.
                    if (tmpBulletA.id != tmpBulletB.id && tmpBulletB.state == 1 &&
                        Vector3.Distance(tmpBulletA.obj.localPosition, tmpBulletB.obj.localPosition) <= tmpBulletA.radius + tmpBulletB.radius)
                    {
                        Vector3 center = (tmpBulletA.obj.localPosition + tmpBulletB.obj.localPosition) / 2f;
                        tmpBulletA.dir = (tmpBulletA.obj.localPosition - center).normalized;
                        tmpBulletB.dir = (tmpBulletB.obj.localPosition - center).normalized;
                        // Both holes stop and tween to the midpoint, (25,0) in that example. A is
                        // recycled on arrival, and B becomes the big hole through
                        // OnMoveCenterComplete.
                        tmpBulletA.headingTo = center;
                        tmpBulletB.headingTo = center;
                        tmpBulletA.speed = 0;
                        tmpBulletB.speed = 0;
                        tmpBulletA.state = 3;
                        tmpBulletB.state = 3;
                        Tweener tweenMoveA = tmpBulletA.obj.DOLocalMove(center, BulletAMoveToCenterTime);
                        Tweener tweenMoveB = tmpBulletB.obj.DOLocalMove(center, BulletBMoveToCenterTime);
                        int idA = tmpBulletA.id;
                        int idB = tmpBulletB.id;
                        tweenMoveA.OnComplete(() => OnMoveCenterRecycle(idA));
                        tweenMoveB.OnComplete(() => OnMoveCenterComplete(idB));
                        AddTweener(tweenMoveA);
                        AddTweener(tweenMoveB);
                        return;
                    }
                }

                // Lifetime in seconds. passTime counts only in state 1, so time spent storing or
                // merging is not included.
                float lifeTime = SkillBullet_Param2 / 1000f;
                if (tmpBulletA.passTime >= lifeTime)
                {
                    Tweener tweenOuterFade = UtilTools.DoSpriteRendererFadeWithReturn(tmpBulletA.obj.Find("Outer").transform, 0f, OverTimeFadeDuration, OverTimeFadeType);
                    Tweener tweenBigHoleFade = UtilTools.DoSpriteRendererFadeWithReturn(tmpBulletA.obj.Find("BigBlackHole/Sprite").transform, 0f, OverTimeFadeDuration, OverTimeFadeType);
                    Tweener tweenSmallHoleFade = UtilTools.DoSpriteRendererFadeWithReturn(tmpBulletA.obj.Find("SmallHole").transform, 0f, OverTimeFadeDuration, OverTimeFadeType);
                    // State 7 keeps this fade from starting again next frame. The delay tween
                    // recycles the hole after FadeDelayDuration.
                    tmpBulletA.state = 7;
                    float myFloat = 0;
                    Tweener tweenFadeDelay =
                        DOTween.To(() => myFloat, x => myFloat = x, 1, FadeDelayDuration);
                    int id = tmpBulletA.id;
                    tweenFadeDelay.OnComplete(() => OnFadeComplete(id));
                    AddTweener(tweenOuterFade);
                    AddTweener(tweenBigHoleFade);
                    AddTweener(tweenSmallHoleFade);
                    AddTweener(tweenFadeDelay);
                }
            }
        }
    }

    /// <summary>
    /// The bullets whose spin and speed ControlBulletSpeed drives from how long ago they last
    /// touched a virus.
    /// </summary>
    public SkillBulletData leftBulletObj;
    public SkillBulletData rightBulletObj;

    public DOTweenAnimation leftAnimation12011;
    public DOTweenAnimation rightAnimaiton12011;

    public float Ejecting_Param1;
    public float Ejecting_Param2;
    public float Ejecting_Param3;
    public float Ejecting_Param4;

    /// <summary>
    /// Returns the first idle black hole (state 0, as left by RecycleBullet), or null when all of
    /// them are busy.
    /// </summary>
    private SkillBulletData GetVolidBullet()
    {
        for (int i = 0; i < _listSkillBullet.Count; i++)
        {
            if (_listSkillBullet[i].state == 0)
            {
                return _listSkillBullet[i];
            }
        }

        return null;
    }


    /// <summary>
    /// shoot complete callback
    /// </summary>
    void ShootComplete(Tweener tw, SkillBulletData bullet, float endvalue)
    {
    }

    private void SetBulletLayer()
    {
        // Orders the list by shootTime and gives later shots higher sorting orders. For example,
        // three holes get -10, -9 and -8, so the newest draws on top. The list field is replaced
        // by a new list here.
        _listSkillBullet = _listSkillBullet.OrderBy(o => o.shootTime).ToList();
        for (int i = 0; i < _listSkillBullet.Count; i++)
        {
            SkillBulletData bullet = _listSkillBullet[i];
            Transform fadeOutTf = bullet.obj.Find("Outer");
            Transform bigBlackHole = bullet.obj.Find("BigBlackHole");
            Transform smallHoleTf = bullet.obj.Find("SmallHole");
            SpriteRenderer fadeRenderer = fadeOutTf.GetComponent<SpriteRenderer>();
            SpriteRenderer blackHoleRenderer = bigBlackHole.Find("Sprite").GetComponent<SpriteRenderer>();
            SpriteRenderer smallHoleRenderer = smallHoleTf.GetComponent<SpriteRenderer>();
            fadeRenderer.sortingOrder = constOrderInLayer + i;
            blackHoleRenderer.sortingOrder = constOrderInLayer + i;
            smallHoleRenderer.sortingOrder = constOrderInLayer + i;
        }
    }

    private void InitLeftShootingBullet(SkillBulletData leftShootingBullet)
    {
        SetBulletLayer();
        // The hole flies from the wing position at blackHoleSpeed. Its collision radius is set at
        // once, while the sprite grows from 0.8 to SmallRadius / 30 over StoringDuration.
        leftShootingBullet.state = 1;
        leftShootingBullet.speed = blackHoleSpeed;
        leftShootingBullet.obj.position = airBodyLeft.transform.position;
        StoringDuration = SkillBullet_Param1 / 1000f;
        SmallRadius = SkillBullet_Param6 + SkillBullet_Param9 * fuPaoQiangDuLevel;
        leftShootingBullet.radius = SmallRadius;
        leftShootingBullet.obj.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        Tweener TWeenter_InitLeftShootingBullet_Scale =
            leftShootingBullet.obj.DOScale(SmallRadius / 30f, StoringDuration);
        TWeenter_InitLeftShootingBullet_Scale.OnComplete(() => ShootComplete(TWeenter_InitLeftShootingBullet_Scale,
            leftShootingBullet, SmallRadius / 30f));
        AddTweener(TWeenter_InitLeftShootingBullet_Scale);
    }

    private void InitRightShootingBullet(SkillBulletData rightShootingBullet)
    {
        SetBulletLayer();
        rightShootingBullet.state = 1;
        rightShootingBullet.speed = blackHoleSpeed;
        rightShootingBullet.obj.position = airBodyRight.transform.position;
        StoringDuration = SkillBullet_Param1 / 1000f;
        SmallRadius = SkillBullet_Param6 + SkillBullet_Param9 * fuPaoQiangDuLevel;
        rightShootingBullet.radius = SmallRadius;
        rightShootingBullet.obj.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        Tweener TWeenter_InitRightShootingBullet_Scale =
            rightShootingBullet.obj.DOScale(SmallRadius / 30f, StoringDuration);
        TWeenter_InitRightShootingBullet_Scale.OnComplete(() => ShootComplete(TWeenter_InitRightShootingBullet_Scale,
            rightShootingBullet, SmallRadius / 30f));
        AddTweener(TWeenter_InitRightShootingBullet_Scale);
    }

    /// <summary>
    /// Fires the left hole, then restarts left charging. Action2 charges for 3 seconds, Action3
    /// waits 3 more, and Action5 fires again, so each side fires every 6 seconds. A missing idle
    /// bullet skips the shot but keeps the cycle going.
    /// </summary>
    private void Action5_ShootingLeftBullet()
    {
        SkillBulletData leftShootingBullet = GetVolidBullet();
        if (leftShootingBullet != null)
        {
            leftShootingBullet.shootTime = UtilTools.GetMilliseconds();
            InitLeftShootingBullet(leftShootingBullet);
        }
        else
        {
            Debug.LogError("left bullet nil");
        }

        Action2_LeftStoringEnergy();
    }

    /// <summary>
    /// Right side of the same cycle: Action6 fires and calls Action1, Action1 charges and leads to
    /// Action4, and Action4 waits and leads back to Action6.
    /// </summary>
    private void Action6_ShootingRightBullet()
    {
        SkillBulletData rightShootingBullet = GetVolidBullet();
        if (rightShootingBullet != null)
        {
            rightShootingBullet.shootTime = UtilTools.GetMilliseconds();
            InitRightShootingBullet(rightShootingBullet);
        }
        else
        {
            Debug.LogError("right bullet nil");
        }

        Action1_RightStoringEnergy();
    }

    //充能左侧的
    private void Action3_OnLeftStoreComplete()
    {
        float myFloat = 0;
        Tweener tWeenerDelay =
            DOTween.To(() => myFloat, x => myFloat = x, 1, 3);
        tWeenerDelay.onComplete = Action5_ShootingLeftBullet;
        AddTweener(tWeenerDelay);
    }

    //充能右侧的
    private void Action4_OnRightStoreComplete()
    {
        float myFloat = 0;
        Tweener tWeenerDelay =
            DOTween.To(() => myFloat, x => myFloat = x, 1, 3);
        tWeenerDelay.onComplete = Action6_ShootingRightBullet;
        AddTweener(tWeenerDelay);
    }

    //存储左侧能量
    private void Action2_LeftStoringEnergy()
    {
        // The wing body restarts from scale 0.1. Its DOTweenAnimation is killed, rebuilt and
        // restarted so the charge animation plays from the beginning.
        airBodyLeft.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        leftAnimation.DOKill();
        leftAnimation.CreateTween();
        leftAnimation.DORestart();
        float myFloat = 0;
        Tweener tWeenerDelay =
            DOTween.To(() => myFloat, x => myFloat = x, 1, 3);
        tWeenerDelay.onComplete = Action3_OnLeftStoreComplete;
        AddTweener(tWeenerDelay);
    }

    //存储右侧能量
    private void Action1_RightStoringEnergy()
    {
        airBodyRight.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        rightAnimation.DOKill();
        rightAnimation.CreateTween();
        rightAnimation.DORestart();
        float myFloat = 0;
        Tweener tWeenerDelay =
            DOTween.To(() => myFloat, x => myFloat = x, 1, 3);
        tWeenerDelay.onComplete = Action4_OnRightStoreComplete;
        AddTweener(tWeenerDelay);
    }

    /// <summary>
    /// The right side fires at once and the left after ShootBetween seconds, so the two sides stay
    /// offset by that delay. The 0 to 3 tween is only a timer; its end value is not read.
    /// </summary>
    public void ActionStart()
    {
        Action6_ShootingRightBullet();
        float myFloat = 0;
        Tweener tWeenerDelay =
            DOTween.To(() => myFloat, x => myFloat = x, 3, ShootBetween);
        tWeenerDelay.onComplete = Action5_ShootingLeftBullet;
        AddTweener(tWeenerDelay);
    }

    Vector3 tmpEjectRot;
    Vector3 tmpFinalRot;
    double tmpTime, tmpDuration;

    /// <summary>
    /// Moves one black hole: it ticks lifetime while flying, runs the merge and lifetime checks,
    /// bounces off at most one wall, and moves by dir * speed * deltaTime. Holes that are merging
    /// or idle have speed 0, so their tweens alone position them.
    /// </summary>
    private void BlackHoleMove()
    {
        tmpPos = tmpData.obj.localPosition;
        tmpRadius = tmpData.radius;
        tmpCurDir = tmpData.dir;
        if (tmpData.state == 1)
        { //运行状态
            tmpData.passTime += Time.deltaTime;
        }

        ControlBulletAnimation();
        // Right wall: dir.x is made negative. If the heading is more sideways than vertical, it is
        // replaced by a unit vector at a random angle from the given range, which gives a steeper
        // exit. For example, (0.9, 0.1) becomes (-cos a, sin a).
        if (tmpPos.x > 0 && tmpPos.x + tmpRadius > 320)
        {
            tmpCurDir.x = -Mathf.Abs(tmpCurDir.x);
            if (Mathf.Abs(tmpCurDir.x) > Mathf.Abs(tmpCurDir.y))
            {
                float dir = UnityEngine.Random.Range(0.785375f, 1.0471667f);
                tmpCurDir.x = -Mathf.Cos(dir);
                // Keeps the sign of y; a purely sideways heading goes up.
                tmpCurDir.y = Mathf.Sin(dir) * Mathf.Sign(tmpCurDir.y);
            }

            tmpData.dir = tmpCurDir;
        }
        else if (tmpPos.x < 0 && tmpPos.x - tmpRadius < -320)
        {
            tmpCurDir.x = Mathf.Abs(tmpCurDir.x);
            if (Mathf.Abs(tmpCurDir.x) > Mathf.Abs(tmpCurDir.y))
            {
                float dir = UnityEngine.Random.Range(0.785375f, 1.0471667f);
                tmpCurDir.x = Mathf.Cos(dir);
                tmpCurDir.y = Mathf.Sin(dir) * Mathf.Sign(tmpCurDir.y);
            }

            tmpData.dir = tmpCurDir;
        }
        else if (tmpPos.y > 0 && tmpPos.y + tmpRadius > virusSys.screenHalf)
        {
            tmpCurDir.y = -Mathf.Abs(tmpCurDir.y);
            tmpData.dir = tmpCurDir;
        }
        else if (tmpPos.y < 0 && tmpPos.y - tmpRadius < -virusSys.screenHalf)
        {
            tmpCurDir.y = Mathf.Abs(tmpCurDir.y);
            tmpData.dir = tmpCurDir;
        }

        tmpData.obj.localPosition += tmpData.dir * tmpData.speed * Time.deltaTime;
    }

    /// <summary>
    /// 绪力喷射
    /// </summary>
    public void UpdateEjectSuperWeaponPerformanceAndData(BigNumber power)
    {
        for (int i = 0; i < _listSkillBullet.Count; i++)
        {
            if (_listSkillBullet[i].state == 1)
            {
                Debug.LogError("fuPaoLevel == " + fuPaoQiangDuLevel);
                SmallRadius = SkillBullet_Param6 + SkillBullet_Param9 * fuPaoQiangDuLevel;
                _listSkillBullet[i].radius = SmallRadius;
                _listSkillBullet[i].power = power;
                Tweener tmpTweener = _listSkillBullet[i].obj.DOScale(SmallRadius / 30f, .5f);
                AddTweener(tmpTweener);
            }
        }
    }

    /// <summary>
    /// Spin and speed react to virus contact. With no touch recorded (time 0), the speed is left as
    /// it is. More than HitDuration ms since the last touch gives SpeedAddAmount speed at
    /// normalSpeed degrees per second. A recent touch nearly stops the bullet (speed 1) and spins
    /// it at addSpeed. For example, a touch 50 ms ago gives speed 1 at 1500 degrees per second.
    /// </summary>
    private void ControlBulletSpeed()
    {
        if (leftBulletObj != null)
        {
            tmpTime = UtilTools.GetMilliseconds();
            tmpDuration = tmpTime - lastLeftTouchVirusTime;
            if (lastLeftTouchVirusTime != 0)
            {
                if (tmpDuration > HitDuration)
                {
                    if (leftBulletObj.speed != SpeedAddAmount)
                    {
                        leftBulletObj.speed = SpeedAddAmount;
                        leftBulletObj.rotateSpeed = normalSpeed;
                    }
                }
                else
                {
                    if (leftBulletObj.speed != 1f)
                    {
                        leftBulletObj.speed = 1;
                        leftBulletObj.rotateSpeed = addSpeed;
                    }
                }
            }

            tmpEjectRot = leftBulletObj.obj.transform.localEulerAngles;
            // tmpFinalRot's x and y are never written, so they stay 0, and any x or y rotation on
            // the object is cleared here.
            tmpFinalRot.z = tmpEjectRot.z + leftBulletObj.rotateSpeed * Time.deltaTime;
            leftBulletObj.obj.transform.localEulerAngles = tmpEjectRot.z < 360 * 100 ? tmpFinalRot : Vector3.zero;
        }

        if (rightBulletObj != null)
        {
            tmpTime = UtilTools.GetMilliseconds();
            tmpDuration = tmpTime - lastRightTouchVirusTime;
            if (lastRightTouchVirusTime != 0)
            {
                if (tmpDuration > HitDuration)
                { //击中超过100毫秒，显示是旋转
                    if (rightBulletObj.speed != SpeedAddAmount)
                    {
                        rightBulletObj.speed = SpeedAddAmount;
                        rightBulletObj.rotateSpeed = normalSpeed;
                    }
                }
                else
                {
                    if (rightBulletObj.speed != 1f)
                    {
                        rightBulletObj.speed = 1;
                        rightBulletObj.rotateSpeed = addSpeed;
                    }
                }
            }

            tmpEjectRot = rightBulletObj.obj.transform.localEulerAngles;
            tmpFinalRot.z = tmpEjectRot.z + rightBulletObj.rotateSpeed * Time.deltaTime;
            rightBulletObj.obj.transform.localEulerAngles = tmpEjectRot.z < 360 * 100 ? tmpFinalRot : Vector3.zero;
        }
    }

    /// <summary>
    /// 子弹是否碰撞气球头
    /// </summary>
    private bool IsBulletHitHead(SkillBulletData bullet, SkillBulletData head)
    {
        //如果子弹与气球头的距离小于两者的半径之和
        if (Vector3.Distance(bullet.obj.localPosition, head.obj.localPosition) <= bullet.radius + head.radius)
        {
            // Touching counts: a distance exactly equal to the radius sum returns true.
            return true;
        }

        return false;
    }

    /// <summary>
    /// 在屏幕中移动，碰到左右墙壁弹射，往下移动到一定程度后会设为返回
    /// </summary>
    private void MoveWithReflect()
    {
        // Bounces a type 3 bullet off its air head and the walls. Only one case applies per frame,
        // and the head is checked first.
        tmpPos = tmpData.obj.localPosition;
        tmpRadius = tmpData.radius;
        tmpCurDir = tmpData.dir; //方向向量
        if (IsBulletHitHead(tmpData, tmpData.belongAirHead))
        {
            // Off the head, the bullet leaves on the side it hit. Only x is replaced by a
            // random-angle cosine, and y keeps its old size made positive, so the heading is not
            // rescaled to unit length. For example, (0.3, -0.95) left of the head becomes (-cos a,
            // 0.95).
            if (tmpData.obj.localPosition.x < tmpData.belongAirHead.obj.localPosition.x)
            {
                float dir = UnityEngine.Random.Range(0.785375f, 1.0471667f);
                tmpCurDir.x = -Mathf.Cos(dir);
            }
            else
            {
                float dir = UnityEngine.Random.Range(0.785375f, 1.0471667f);
                tmpCurDir.x = Mathf.Cos(dir);
            }

            tmpCurDir.y = Mathf.Abs(tmpCurDir.y);
            tmpData.dir = tmpCurDir;
        }
        else if (tmpPos.x > 0 && tmpPos.x + tmpRadius > 320)
        { //子弹在右侧，且右边碰（x坐标+子弹尺寸>=屏幕的一半）
            tmpCurDir.x = -Mathf.Abs(tmpCurDir.x); //偏转方向向量，反弹到左侧
            if (Mathf.Abs(tmpCurDir.x) > Mathf.Abs(tmpCurDir.y))
            {
                float dir = UnityEngine.Random.Range(0.785375f, 1.0471667f);
                tmpCurDir.x = -Mathf.Cos(dir);
                tmpCurDir.y = Mathf.Sin(dir) * Mathf.Sign(tmpCurDir.y);
            }

            tmpData.dir = tmpCurDir;
        }
        else if (tmpPos.x < 0 && tmpPos.x - tmpRadius < -320)
        { //碰左边，，偏转到右边
            tmpCurDir.x = Mathf.Abs(tmpCurDir.x);
            if (Mathf.Abs(tmpCurDir.x) > Mathf.Abs(tmpCurDir.y))
            {
                float dir = UnityEngine.Random.Range(0.785375f, 1.0471667f);
                tmpCurDir.x = Mathf.Cos(dir);
                tmpCurDir.y = Mathf.Sin(dir) * Mathf.Sign(tmpCurDir.y);
            }

            tmpData.dir = tmpCurDir;
        }
        else if (tmpPos.y > 0 && tmpPos.y + tmpRadius > virusSys.screenHalf)
        { //碰上边，偏转到下边
            tmpCurDir.y = -Mathf.Abs(tmpCurDir.y);
            tmpData.dir = tmpCurDir;
        }
        else if (tmpPos.y < 0 && tmpPos.y + tmpRadius < -virusSys.screenHalf)
        { //这个用掉血的产品参数去调
            // Reaching the bottom does not bounce. The Lua call repeats every frame the bullet
            // stays below this line.
            string param = !tmpData.isLeft ? "right" : "left";

            UIManager.CallLuaFuncParam("Battle:BulletReachBottom", param);
        }

        tmpData.obj.localPosition += tmpData.dir * tmpData.speed * Time.deltaTime;
        // Updates both the left and the right tracked bullet, whichever bullet this call moved.
        ControlBulletSpeed();
    }

    #endregion Black Hole

    #region Spining Cut

    /// <summary>
    /// left animation
    /// </summary>
    public Transform airBodyLeft;

    /// <summary>
    /// right animation
    /// </summary>
    public Transform airBodyRight;

    /// <summary>
    /// left Animator
    /// </summary>
    public DOTweenAnimation leftAnimation;

    /// <summary>
    /// right animator
    /// </summary>
    public DOTweenAnimation rightAnimation;

    /// <summary>
    /// last touch left virus time
    /// </summary>
    public double lastLeftTouchVirusTime = 0;

    /// <summary>
    /// last touch right virus time
    /// </summary>
    public double lastRightTouchVirusTime = 0;


    /// <summary>
    /// Closes the spinning-saw loop. Action1 takes 1 s, Action2 1 s, Action3 Param2 ms, Action4 0.5
    /// s, Action5 0.75 s and Action6 0.75 s, so Param2 5000 gives a 9-second cycle.
    /// </summary>
    private void Action7_WaitToRestart()
    {
        Action1_BeginShinningWithNoSawTooth();
    }

    private void Action6_Reset()
    {
        // Clearing isSpining here and in the other steps keeps UpdateSpiningSuperWeaponPerformance
        // from moving the wings mid-sequence.
        isSpining = false;
        Tweener tweenLeftWingReturn = leftWing.transform.DOLocalMove(new Vector3(-.8f, 0, 0), .75f);
        Tweener tweenRightWingReturn = rightWing.transform.DOLocalMove(new Vector3(.8f, 0, 0), .75f);
        AddTweener(tweenLeftWingReturn);
        AddTweener(tweenRightWingReturn);
        DoTweenTimer(0.75f, Action7_WaitToRestart);
    }

    private void Action5_FadeRepostion()
    {
        isSpining = false;
        Tweener tweenLeftFly = leftWing.transform.DOLocalMove(new Vector3(-1.4f, -0.5f, 0), .75f);
        Tweener tweenRightFly = rightWing.transform.DOLocalMove(new Vector3(1.4f, -0.5f, 0), .75f);
        AddTweener(tweenLeftFly);
        AddTweener(tweenRightFly);
        DoTweenTimer(.75f, Action6_Reset);
    }

    private void Action4_SpiningFade()
    {
        isSpining = false;
        // Fades the saws and their circles to alpha 0 over 0.4 seconds. Action1 restores alpha at
        // the start of the next cycle.
        Tweener tweenLeftTooth = UtilTools.DoSpriteRendererFadeWithReturn(leftSawtooth.transform, 0f, .4f,
            1);
        Tweener tweenRightTooth = UtilTools.DoSpriteRendererFadeWithReturn(rightSawtooth.transform, 0f, .4f,
            1);
        AddTweener(tweenLeftTooth);
        AddTweener(tweenRightTooth);
        Tweener tweenLeftToothCircle = UtilTools.DoSpriteRendererFadeWithReturn(leftSawtooth.transform.Find("SawtoothCircle"), 0f, .4f,
            1);
        Tweener tweenRightToothCircle = UtilTools.DoSpriteRendererFadeWithReturn(rightSawtooth.transform.Find("SawtoothCircle"), 0f, .4f,
            1);
        AddTweener(tweenLeftToothCircle);
        AddTweener(tweenRightToothCircle);
        DoTweenTimer(0.5f, Action5_FadeRepostion);
    }

    private void OnSpining()
    {
        isSpining = true;
    }

    private void Action3_BeginSpiningModeAndFlyToPosistion()
    {
        UtilTools.PlaySoundEffect("Sounds/battle/12008/show", 200, false);
        Vector3 pathLeftCenterStep = new Vector3(-1.5f, -0.23f, 0);
        // Linear in air level between the X_1 and X_50 points. For example, level 50 gives
        // |(-1.822 + 1.58) / 50 * 50 - 1.58| = 1.822 and Y = 0.178 + 1.91 = 2.088. Level 1 gives X
        // = 1.58484 and Y = 1.91356.
        float XFactor = Mathf.Abs((-X_50 + X_1) / 50 * SpiningCut_airLevel - X_1);
        float YFactor = ((Y_50 - Y_1) / 50) * SpiningCut_airLevel + Y_1;
        Vector3 psLeftBottomStep = new Vector3(-XFactor, YFactor, 0);
        Vector3 pathRightCenterStep = new Vector3(1.5f, -0.23f, 0);
        Vector3 psRightBottomStep = new Vector3(XFactor, YFactor, 0);
        Vector3[] wayPointLeft = UtilTools.GetVector3Array(pathLeftCenterStep);
        wayPointLeft = UtilTools.GetVector3Array(psLeftBottomStep, wayPointLeft);
        Vector3[] wayPointRight = UtilTools.GetVector3Array(pathRightCenterStep);
        wayPointRight = UtilTools.GetVector3Array(psRightBottomStep, wayPointRight);
        leftSawtooth.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        rightSawtooth.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        leftSawtooth.gameObject.SetActive(true);
        rightSawtooth.gameObject.SetActive(true);
        Tweener tweenLeftFly = UtilTools.DoLocalPathWithReturn(leftWing.transform, wayPointLeft, 1f,
            6);
        Tweener tweenRightFly = UtilTools.DoLocalPathWithReturn(rightWing.transform, wayPointRight, 1f,
            6);
        AddTweener(tweenLeftFly);
        AddTweener(tweenRightFly);
        // Saw scale is (Param4 + Param5 * level) / 40. For example, Param4 60 and Param5 1 at
        // level 20 give 2, and SpiningCutMove then uses a collision radius of 2 * 30 = 60.
        float scale = ((SpiningCut_Param4 + SpiningCut_Param5 * SpiningCut_airLevel) / 40f);
        Tweener tweenLeftScale = leftSawtooth.transform.DOScale(scale, 1f);
        Tweener tweenRightScale = rightSawtooth.transform.DOScale(scale, 1f);
        // Only the right saw's scale tween enables spinning. Both tweens last 1 second, so the
        // left one finishes at the same time.
        tweenRightScale.onComplete = OnSpining;
        AddTweener(tweenLeftScale);
        AddTweener(tweenRightScale);
        // Spinning ends Param2 ms after this step starts, not after isSpining turns true. With
        // 5000, the saws spin for about 4 seconds.
        DoTweenTimer(SpiningCut_Param2 / 1000f, Action4_SpiningFade);
    }

    private void Action2_BeginFlyToPosistion()
    {
        isSpining = false;
        Tweener tweenLeftMove = leftWing.transform.DOLocalMove(new Vector3(-1.16f, -0.48f, 0), 1);
        Tweener tweenRightMove = rightWing.transform.DOLocalMove(new Vector3(1.16f, -0.48f, 0), 1);
        AddTweener(tweenLeftMove);
        AddTweener(tweenRightMove);
        DoTweenTimer(1f, Action3_BeginSpiningModeAndFlyToPosistion);
    }

    private void Action1_BeginShinningWithNoSawTooth()
    {
        isSpining = false;
        // Restores the circle colors and the saws' alpha that Action4 faded out, while the saws
        // are hidden until Action3 shows them.
        leftSawtooth.transform.Find("SawtoothCircle").GetComponent<SpriteRenderer>().color = Color.white;
        rightSawtooth.transform.Find("SawtoothCircle").GetComponent<SpriteRenderer>().color = Color.white;
        Tweener tweenLeftFade = UtilTools.DoSpriteRendererFadeWithReturn(leftSawtooth.transform, 1f, .1f,
            1);
        Tweener tweenRightFade = UtilTools.DoSpriteRendererFadeWithReturn(rightSawtooth.transform, 1f, .1f,
            1);
        AddTweener(tweenLeftFade);
        AddTweener(tweenRightFade);
        leftSawtooth.gameObject.SetActive(false);
        rightSawtooth.gameObject.SetActive(false);
        DoTweenTimer(1f, Action2_BeginFlyToPosistion);
    }

    private void ResetStatus()
    {
        // Does nothing unless all four wing and saw transforms are set.
        if (leftWing == null || leftSawtooth == null || rightWing == null || rightSawtooth == null)
        {
            return;
        }

        leftWing.transform.localPosition = new Vector3(-.8f, 0, 0);
        leftSawtooth.transform.Find("SawtoothCircle").GetComponent<SpriteRenderer>().color = Color.white;
        leftSawtooth.transform.localPosition = Vector3.zero;
        leftSawtooth.transform.localScale = Vector3.one;
        leftSawtooth.gameObject.SetActive(false);
        rightWing.transform.localPosition = new Vector3(.8f, 0, 0);
        rightSawtooth.transform.localPosition = Vector3.zero;
        rightSawtooth.transform.Find("SawtoothCircle").GetComponent<SpriteRenderer>().color = Color.white;
        rightSawtooth.transform.localScale = Vector3.one;
        rightSawtooth.gameObject.SetActive(false);
        isSpining = false;
    }

    /// <summary>
    /// Starts both DOTweenAnimations and the saw loop. The wing, saw and animation references must
    /// all be assigned first.
    /// </summary>
    public void StartAction()
    {
        leftAnimation.CreateTween();
        rightAnimation.CreateTween();
        leftAnimation.DORestart();
        rightAnimation.DORestart();
        Action1_BeginShinningWithNoSawTooth();
    }

    /// <summary>
    /// left wing
    /// </summary>
    public Transform leftWing;

    /// <summary>
    /// right wing
    /// </summary>
    public Transform rightWing;

    /// <summary>
    /// left sawtooth
    /// </summary>
    public Transform leftSawtooth;

    /// <summary>
    /// right sawtooth
    /// </summary>
    public Transform rightSawtooth;

    public float SpiningCut_Param1;
    public float SpiningCut_Param2;
    public float SpiningCut_Param3;
    public float SpiningCut_Param4;
    public float SpiningCut_Param5;
    public int SpiningCut_airLevel;

    /// <summary>
    /// Type 5 bullets are collision shadows of the saws. Each frame they copy the position of the
    /// left or right saw and take a radius of 30 times the saw's x scale.
    /// </summary>
    private void SpiningCutMove()
    {
        if (leftSawtooth == null || rightSawtooth == null)
        {
            return;
        }

        tmpData.radius = tmpData.isLeft
            ? leftSawtooth.transform.localScale.x * 30
            : rightSawtooth.transform.localScale.x * 30;
        tmpData.obj.position = (tmpData.isLeft ? leftSawtooth.transform.position : rightSawtooth.transform.position);
    }

    /// <summary>
    /// clear the spining cut data
    /// </summary>
    public void ClearSpiningCutData()
    {
        // Both animations must be set, or no tween is killed. Killing every tracked tween also
        // stops any black-hole sequence.
        if (leftAnimation == null || rightAnimation == null)
        {
            return;
        }

        leftAnimation.DOKill();
        rightAnimation.DOKill();
        ResetStatus();
        foreach (KeyValuePair<int, Tweener> pair in tweenerDic)
        {
            Tweener tw = pair.Value;
            tw.Kill();
        }

        tweenerDic.Clear();
        keys.Clear();
    }

    /// <summary>
    /// A tracked delay: a dummy float tween whose completion runs cb, so the wait is paused and
    /// killed with the rest of the sequence.
    /// </summary>
    private void DoTweenTimer(float time, TweenCallback cb)
    {
        float myFloat = 0;
        Tweener tweenMyFloat =
            DOTween.To(() => myFloat, x => myFloat = x, 1, time);
        tweenMyFloat.onComplete = cb;
        AddTweener(tweenMyFloat);
    }

    private bool isSpining = false;

    /// <summary>
    /// Applies a new air level while the saws are spinning. Wings move to the level's target point
    /// over 0.3 seconds, and the saws rescale with the same formula as Action3.
    /// </summary>
    public void UpdateSpiningSuperWeaponPerformance()
    {
        if (!isSpining)
        {
            return;
        }

        float XFactor = Mathf.Abs((-X_50 + X_1) / 50 * SpiningCut_airLevel - X_1);
        float YFactor = ((Y_50 - Y_1) / 50) * SpiningCut_airLevel + Y_1;
        Vector3 psLeftBottomStep = new Vector3(-XFactor, YFactor, 0);
        Vector3 psRightBottomStep = new Vector3(XFactor, YFactor, 0);
        Tweener tweenLeftFly = leftWing.transform.DOLocalMove(psLeftBottomStep, .3f);
        Tweener tweenRightFly = rightWing.transform.DOLocalMove(psRightBottomStep, .3f);
        AddTweener(tweenLeftFly);
        AddTweener(tweenRightFly);
        float scale = ((SpiningCut_Param4 + SpiningCut_Param5 * SpiningCut_airLevel) / 40f);
        Tweener tweenLeftScale = leftSawtooth.transform.DOScale(scale, 1f);
        Tweener tweenRightScale = rightSawtooth.transform.DOScale(scale, 1f);
        AddTweener(tweenLeftScale);
        AddTweener(tweenRightScale);
    }

    #endregion Spining Cut

    /// <summary>
    /// Empties every bullet's hit list. The expected order is ClearCollision, then CollisionVirus
    /// for each virus, then CollisionCallback to report the hits.
    /// </summary>
    public void ClearCollision()
    {
        tmpCount = _listSkillBullet.Count;
        for (int i = 0; i < tmpCount; i++)
        {
            _listSkillBullet[i].collisions.Clear();
        }
    }

    /// <summary>
    /// For each bullet that hit something, its hit-id list itself is handed to Lua through
    /// paramData, and Battle:CollisionVirus is called with the bullet id.
    /// </summary>
    public void CollisionCallback()
    {
        tmpCount = _listSkillBullet.Count;
        for (int i = 0; i < tmpCount; i++)
        {
            tmpData = _listSkillBullet[i];
            if (tmpData.collisions.Count > 0)
            {
                if (paramData == null)
                {
                    paramData = UIManager.GetLuaFuncParam();
                }

                paramData.iParams = tmpData.collisions;
                UIManager.CallLuaFuncParam("Battle:CollisionVirus", string.Empty, tmpData.id);
            }
        }
    }

    /// <summary>
    /// Checks one virus against every active bullet. A hit needs collision enabled, the virus's hit
    /// timer past the bullet's intervalTime, overlapping circles, and a virus that is not unhurt.
    /// </summary>
    public void CollisionVirus(VirusData data, Vector3 pos, float radius)
    {
        tmpCount = _listSkillBullet.Count;
        for (int i = 0; i < tmpCount; i++)
        {
            tmpData = _listSkillBullet[i];
            float distance = Vector3.Distance(pos, tmpData.obj.localPosition);
            if (tmpData.bCheckCollsion && data.tmpTime > tmpData.intervalTime && distance <= radius + tmpData.radius &&
                !data.IsUnHurt())
            {
                // Resetting the virus timer to 0 means later bullets in this same loop fail the
                // interval check, so one virus takes at most one hit per call when intervals are
                // positive.
                data.tmpTime = 0;
                data.hitBullet = tmpData;
                tmpData.nAttackCount--;
                 // The boom is placed on the bullet's rim toward the virus. For example, radius 20
                 // at distance 50 gives a factor of 0.4, which is 20 units from the bullet's
                 // centre. At distance 0 a positive radius gives an infinite factor, which Lerp
                 // clamps onto the virus position.
                 bulletBoomSys.PlayBoom(Vector3.Lerp(tmpData.obj.localPosition, pos, (tmpData.radius / distance)));
                tmpData.collisions.Add(data.id);
                virusSys.UpdateBlood(data, tmpData.power);
                virusSys.BulletHitVirus(data, 0);
            }
        }
    }

    #region 数据参数

    /// <summary>
    /// Nothing stops duplicates. A bullet added twice is moved twice per frame.
    /// </summary>
    public void Add(SkillBulletData data)
    {
        _listSkillBullet.Add(data);
    }

    /// <summary>
    /// Only removes the bullet from the active list. It is not returned to the pool.
    /// </summary>
    public void Del(SkillBulletData data)
    {
        _listSkillBullet.Remove(data);
    }

    /// <summary>
    /// Linear search that returns the first bullet with this id, or null.
    /// </summary>
    public SkillBulletData GetByID(int id)
    {
        for (int i = 0; i < _listSkillBullet.Count; i++)
        {
            if (_listSkillBullet[i].id == id)
            {
                return _listSkillBullet[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Must be called before UpdatePerFrame or any collision method, since those use virusSys and
    /// bulletBoomSys directly.
    /// </summary>
    public void Init(VirusSys sys, BulletBoomSys boomSys)
    {
        virusSys = sys;
        bulletBoomSys = boomSys;
    }

    /// <summary>
    /// Destroys active bullet objects and the pool root, which takes the pooled children with it.
    /// It then clears explode effects and kills every tracked tween through both clear paths.
    /// InitPool and InitExplodePool must run again before reuse.
    /// </summary>
    public void Clear()
    {
        _tmpList.Clear();
        tmpCount = _listSkillBullet.Count;
        for (int i = 0; i < tmpCount; i++)
        {
            tmpData = _listSkillBullet[i];
            if (tmpData.obj != null)
                GameObject.Destroy(tmpData.obj.gameObject);
        }

        _listSkillBullet.Clear();
        _pool.Clear();
        if (tfParent != null)
            GameObject.Destroy(tfParent.gameObject);
        ExplodeClear();
        ClearBlackHoleData();
        ClearSpiningCutData();
        tmpData = null;
    }

    /// <summary>
    /// Bullets finished during a frame. UpdatePerFrame recycles them after its loop, and Clear
    /// empties the list.
    /// </summary>
    private List<SkillBulletData> _tmpList = new List<SkillBulletData>();
    private Queue<SkillBulletData> _pool = new Queue<SkillBulletData>(); //对象池

    #endregion 数据参数

    #region 爆炸数据参数

    /// <summary>
    /// Template per explode type. GetExplodeOne clones from it and indexes it directly, so a type
    /// must be registered before use.
    /// </summary>
    private Dictionary<int, Transform> tfExplodeTemplate = new Dictionary<int, Transform>();

    /// <summary>
    /// Registers or replaces the template for Type and builds a new queue of count clones,
    /// replacing that type's previous queue. Objects from the old queue stay under the explode
    /// root.
    /// </summary>
    public void InitExplodePool(Transform tfTpl, int count, int Type)
    {
        if (tfExplodeParent == null)
        {
            tfExplodeParent = new GameObject().transform;
            tfExplodeParent.position = new Vector3(9999, 0, 0);
            tfExplodeParent.name = "SkillExplodePool";
        }

        UtilTools.ResetSpriteRenderShader(tfTpl);
        if (tfExplodeTemplate.ContainsKey(Type))
            tfExplodeTemplate[Type] = tfTpl;
        else
            tfExplodeTemplate.Add(Type, tfTpl);
        _expoolQue = new Queue<SkillExplodeData>();
        if (_expool.ContainsKey(Type)) _expool[Type].Clear();

        for (int i = 0; i < count; i++)
        {
            SkillExplodeData skillExplodeData = new SkillExplodeData();
            skillExplodeData.obj = GameObject.Instantiate(tfExplodeTemplate[Type]).transform;
            skillExplodeData.obj.name = "SkillExplode_Type" + Type + "_" + i;
            skillExplodeData.obj.SetParent(tfExplodeParent);
            skillExplodeData.obj.localPosition = Vector3.one;
            _expoolQue.Enqueue(skillExplodeData);
        }

        _expool[Type] = _expoolQue;
    }

    /// <summary>
    /// Returns a pooled explode for Type, or a fresh clone when the pool is empty or missing.
    /// Either way, the type's template must exist or the dictionary lookup throws. Fields such as
    /// id and passtime keep whatever the object held before.
    /// </summary>
    public SkillExplodeData GetExplodeOne(int Type)
    {
        if (_expool.ContainsKey(Type))
        {
            if (_expool[Type].Count > 0)
            {
                return _expool[Type].Dequeue();
            }
            else
            {
                tmpExplodeData = new SkillExplodeData();
                tmpExplodeData.obj = GameObject.Instantiate(tfExplodeTemplate[Type]).transform;
                tmpExplodeData.obj.name = "SkillExplode";
                tmpExplodeData.obj.SetParent(tfExplodeParent);
                return tmpExplodeData;
            }
        }
        else
        {
            tmpExplodeData = new SkillExplodeData();
            tmpExplodeData.obj = GameObject.Instantiate(tfExplodeTemplate[Type]).transform;
            tmpExplodeData.obj.name = "SkillExplode";
            tmpExplodeData.obj.SetParent(tfExplodeParent);
            return tmpExplodeData;
        }
    }

    /// <summary>
    /// Only types with an initialized pool take explodes back. Others are dropped without being
    /// enqueued. The object is moved under the explode root but not deactivated.
    /// </summary>
    public void Recovery(SkillExplodeData data, int Type) //回收爆炸类型
    {
        if (_expool.ContainsKey(Type) && data.obj != null)
        {
            data.obj.SetParent(tfExplodeParent);
            data.obj.localPosition = Vector3.zero;
            _expool[Type].Enqueue(data);
        }
    }

    /// <summary>
    /// Destroys the objects in the per-type active lists, empties every pool, and destroys the
    /// explode root, which removes the pooled objects parented to it.
    /// </summary>
    public void ExplodeClear()
    {
        foreach (var item in _dicskillExplodeDatas.Values)
        {
            for (int i = 0; i < item.Count; i++)
            {
                tmpExplodeData = item[i];
                if (tmpExplodeData.obj != null)
                    GameObject.Destroy(tmpExplodeData.obj.gameObject);
            }
        }

        _dicskillExplodeDatas.Clear();
        _expool.Clear();
        if (tfExplodeParent != null)
            GameObject.Destroy(tfExplodeParent.gameObject);
    }

    /// <summary>
    /// Every explode passed to Add, from any type, until ClearExplode. AddComplete copies this list
    /// into the per-type active dictionary.
    /// </summary>
    private List<SkillExplodeData> _listskillExplodeDatas = new List<SkillExplodeData>();
    /// <summary>
    /// Per-type active explodes that GetExplodeByID searches. Each entry is a copy made by
    /// AddComplete.
    /// </summary>
    private Dictionary<int, List<SkillExplodeData>> _dicskillExplodeDatas = new Dictionary<int, List<SkillExplodeData>>();
    /// <summary>
    /// Per-type pools filled by InitExplodePool and Recovery.
    /// </summary>
    private Dictionary<int, Queue<SkillExplodeData>> _expool = new Dictionary<int, Queue<SkillExplodeData>>();
    /// <summary>
    /// Scratch queue that InitExplodePool replaces on every call and then stores as the new pool
    /// for the type.
    /// </summary>
    private Queue<SkillExplodeData> _expoolQue = new Queue<SkillExplodeData>();

    /// <summary>
    /// Type is not read: every explode goes into the one shared list.
    /// </summary>
    public void Add(SkillExplodeData data, int Type)
    {
        _listskillExplodeDatas.Add(data);
    }

    /// <summary>
    /// Empties the shared list, so the next AddComplete snapshot starts empty.
    /// </summary>
    public void ClearExplode()
    {
        _listskillExplodeDatas.Clear();
    }

    /// <summary>
    /// Replaces the Type entry with a copy of the whole shared list. For example, Add(a) then
    /// AddComplete(1) gives [a], and Add(b) then AddComplete(1) gives [a, b]. Because the list is
    /// shared, AddComplete(2) would also contain a and b.
    /// </summary>
    public void AddComplete(int Type)
    {
        List<SkillExplodeData> dataSkillExplodeDatas = new List<SkillExplodeData>();
        foreach (SkillExplodeData i in _listskillExplodeDatas)
        {
            dataSkillExplodeDatas.Add(i);
        }

        if (_dicskillExplodeDatas.ContainsKey(Type))
            _dicskillExplodeDatas[Type] = dataSkillExplodeDatas;
        else
            _dicskillExplodeDatas.Add(Type, dataSkillExplodeDatas);
    }

    /// <summary>
    /// Removes from the Type active list only. The shared list still holds the explode, so the next
    /// AddComplete brings it back unless it is also removed from that list.
    /// </summary>
    public void Del(SkillExplodeData data, int Type)
    {
        if (_dicskillExplodeDatas.ContainsKey(Type))
        {
            _dicskillExplodeDatas[Type].Remove(data);
        }
    }

    /// <summary>
    /// Returns the first explode of Type with this id, or null when the type has no active list or
    /// no match.
    /// </summary>
    public SkillExplodeData GetExplodeByID(int id, int Type)
    {
        if (!_dicskillExplodeDatas.ContainsKey(Type))
        {
            return null;
        }

        foreach (SkillExplodeData data in _dicskillExplodeDatas[Type])
        {
            if (data.id == id)
            {
                return data;
            }
        }

        return null;
    }

    /// <summary>
    /// Destroys every child of the explode root. Effects reparented elsewhere, such as shield hits
    /// under a bind, are not touched. Unity's Destroy takes effect at the end of the frame, so
    /// childCount stays the same during this loop.
    /// </summary>
    public void ClearEffectPool()
    {
        for (int i = 0; i < tfExplodeParent.transform.childCount; i++)
        {
            GameObject.Destroy(tfExplodeParent.GetChild(i).gameObject);
        }
    }

    #endregion 爆炸数据参数

    /// <summary>
    /// Reapplies level-dependent sizes and power by weapon type; bFlag is not read. For 12004,
    /// Param2 100 and Param4 10 at level 3 give an explode radius of 130 and a scale of 130 / 320 =
    /// 0.40625. For 12007 the shield scale is (Param6 + Param7 * level) / 320, so 160 and 20 at
    /// level 2 give 0.625.
    /// </summary>
    public void UpdateChaoJiWuQiBuff(int nType, bool bFlag)
    {
        if (nType == 12001) //超级武器
        {
            tmpCount = _listSkillBullet.Count;
            for (int i = 0; i < tmpCount; i++)
            {
                tmpData = _listSkillBullet[i];
                tmpData.radius = SkillBullet_Param1;
                tmpData.power = fuPaoHuoLi;
                // This scale tween is not passed to AddTweener, so PauseAllTweener and the clear
                // methods do not reach it.
                tmpData.obj.DOScale(SkillBullet_Param2, 0.2f);
            }
        }
        else if (nType == 12002) //超级武器
        {
        }
        else if (nType == 12004) //火球发射器
        {
            tmpCount = _listSkillBullet.Count;
            for (int i = 0; i < tmpCount; i++)
            {
                tmpData = _listSkillBullet[i];
                tmpData.obj.localScale = new Vector3(SkillBullet_Param5 + SkillBullet_Param6 * fuPaoQiangDuLevel,
                    SkillBullet_Param5 + SkillBullet_Param6 * fuPaoQiangDuLevel, 1);
                foreach (SkillExplodeData explodeData in tmpData.skillExplodeDatas)
                {
                    explodeData.radius = SkillBullet_Param2 + SkillBullet_Param4 * fuPaoQiangDuLevel;
                    explodeData.obj.localScale = new Vector3(
                        (SkillBullet_Param2 + SkillBullet_Param4 * fuPaoQiangDuLevel) / 320f,
                        (SkillBullet_Param2 + SkillBullet_Param4 * fuPaoQiangDuLevel) / 320f, 1);
                    explodeData.power = fuPaoHuoLi;
                }
            }
        }
        else if (nType == 12007) //护盾
        {
            tmpCount = _listSkillBullet.Count;
            for (int i = 0; i < tmpCount; i++)
            {
                tmpData = _listSkillBullet[i];
                tmpData.obj.localScale = new Vector3((SkillBullet_Param6 + SkillBullet_Param7 * fuPaoQiangDuLevel) / 320f,
                    (SkillBullet_Param6 + SkillBullet_Param7 * fuPaoQiangDuLevel) / 320f, 1);
                foreach (SkillExplodeData explodeData in tmpData.skillExplodeDatas)
                {
                    explodeData.radius = SkillBullet_Param3 + SkillBullet_Param4 * fuPaoQiangDuLevel;
                    explodeData.obj.localScale = new Vector3(
                        (SkillBullet_Param3 + SkillBullet_Param4 * fuPaoQiangDuLevel) / 320f,
                        (SkillBullet_Param3 + SkillBullet_Param4 * fuPaoQiangDuLevel) / 320f, 1);
                    explodeData.power = fuPaoHuoLi;
                }
            }
        }
    }
}
