/*
 * Drives the battle scene for one player plane through a singleton. Each Update first runs the
 * screen shake. It then reads mouse or touch input, so the plane follows the pointer while keeping
 * the offset it had at press time, and the plane is clamped to the play area. After that it
 * parallax-shifts the background, counts down invincibility and ticks the bullet, virus, buff and
 * collision subsystems in a fixed order. Setup calls SelectPlain and InitBattleUIRoot before
 * input, BattleStart enables the loop, BattlePause(false) lets movement run, and BattleEnd resets
 * the per-battle state. Lua is told about events through the two delegates and UIManager calls.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.U2D;
using Scene;
using assetloader;
using UI.Controller;
using SLua;
using System.Collections.Generic;

[CustomExLuaClass]
public class BattleManager : Utils.Singleton<BattleManager>
{
    /// <summary>
    /// Lua assigns createComplete and createBlink. OnCreateVirusComplete and OnCreateVirusBlink
    /// forward to them and do nothing while they are null.
    /// </summary>
    public delegate void LuaCreateCallBack(VirusData data);
    public LuaCreateCallBack createComplete;
    public LuaCreateCallBack createBlink;

    /// <summary>
    /// Maps a band index (8 minus virus level) to the sorting order last handed out in that band.
    /// It is static, and BattleEnd clears it so each band restarts at its base.
    /// </summary>
    public static Dictionary<int, int> _sortingOrderVirus = new Dictionary<int, int>();
    public static int _sortingOrderBullet = 8000;
    public static int _sortingOrderBoom = 8300;
    public static int _sortingOrderBuff = 8600;
    public static int _sortingOrderPlain = 9050;
    public static int _sortingOrderEffect = 9060;
    public static int _sortingOrderCoin = 9070;
    /// <summary>
    /// Only gates the SetFiring(true) call in Update. Releasing the pointer still stops firing when
    /// this is false.
    /// </summary>
    public static bool bUseBulletSystem = true;

    /// <summary>
    /// 战斗系统
    /// </summary>
    public BulletSys bulletSys = new BulletSys();
    public BulletCollisionDetection bulletCollisionDetection = new BulletCollisionDetection();
    public BulletBoomSys bulletBoomSys = new BulletBoomSys();
    public SkillBulletSys skillBulletSys = new SkillBulletSys();
    public ChildAirBulletManager childAirBulletSys = new ChildAirBulletManager();
    public VirusSys virusSys = new VirusSys();
    public BuffSys buffSys = new BuffSys();

    ///< 玩家相关
    private bool _bPressed = false;                   ///< 是否是按下了的
    private Transform _tfAirRoot;                     
    private Transform _tfBattleUIRoot;                ///< 容纳飞机的界面父结点
    private Transform _tfAirPlain;                    ///< 飞机对象
    private Transform _tfHelpAirPlain;                ///< 辅助飞机的transform
    private Vector3 offsetPos = new Vector3();        ///< 用来计算差值的向量
    private Vector3 tmpPos = new Vector3();           ///< 临时向量
    private Vector3 tmpOneStep = new Vector3();       ///< 计算帧间隔位置变化时的临时向量
    public float plainSpeed = 380f;                   ///< 玩家飞行速度系数
    public float plainSpeedRate = 1.0f;               ///< 玩家飞行速度率（计算玩家飞行的距离）
    public float plainSpeedRateMin = 0.1f;            ///< 最慢设置倍速
    private float realPlainSpeedRate = 1.0f;          ///< 实际内部倍速，= plainSpeedRate + plainSpeedRateMin
    private Vector3 pressOffset = Vector3.zero;       ///< 先归到0,0，（一般触摸的点总有一定的偏移）
    /// <summary>
    /// A value of -1 or less means no countdown. Update only decrements values above zero.
    /// </summary>
    private float undeadStateTime = -1f;
    private float undeadStateKeyTime = -1f;
    private bool bBattleStart = false;
    private bool bBattlePause = true;
    /// <summary>
    /// Any value other than 88 makes Update return right after input handling. BattleStart (through
    /// BattleRelive) and BattleEnd set it back to 88.
    /// </summary>
    public int iTouchVirus = 88;
    public Vector3 vPlainAIPos = Vector3.zero;        ///< AI飞机的位置
    public bool bPlainAIController = false;
    private HelpAirPlainAIMono helpPlainMono;

    private Transform _tfBackgroundRoot;

    ///< 震动相关
    private Transform _tfShakeRoot = null;
    /// <summary>
    /// Half the vertical extent used to clamp the plane's y. Start replaces 568 with half the UI
    /// camera's current height.
    /// </summary>
    private float screenHalf = 568f;
    private float _shakeStrength;                              /// 震动的大小
    private int _shakeCount;
    private int _lastShakeDir = 1;
    private float _shakeSpeed;
    private Vector3 _curShakeOffset = Vector3.zero;
    private Vector3 _curBackOffset = Vector3.zero;
    private float tmpValueF;
    private int tmpStepType;

    ///< 界面隐藏相关
    private bool _planeEnable = true;                                               //飞机是否可见

    /// <summary>
    /// Requires GameSceneManager.uiCameraObj to carry a CameraAjustor, otherwise cam is null and
    /// the next line throws.
    /// </summary>
    void Start()
    {
        CameraAjustor cam = GameSceneManager.uiCameraObj.GetComponent<CameraAjustor>();
        screenHalf = cam.curHeight / 2f;
    }

    /**
     *  将当前值按目标值逐渐靠近
     */ 
    private float StepValue(float curValue, float targetValue, float stepValue, out int stepType)
    {
        // Differences within ±0.01 count as arrived (stepType 0, value unchanged). Otherwise the
        // value moves one step toward the target: -1 when moving down, 1 when moving up, and 2
        // when the step overshot and was clamped. For example, cur 5, target 0, step 2 gives 3
        // with stepType -1, while cur 1 gives 0 with stepType 2.
        tmpValueF = curValue - targetValue;
        stepType = 0;       // 完成 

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

    // 震动/移动背景 功能.
    void ShakeUpdate()
    {
        // Each shake count is one trip from a random diagonal corner back to the origin. With
        // strength 10, speed 200 and deltaTime 0.02 the step is 4, so x goes 10, 6, 2, then clamps
        // to 0 with stepType 2 on the third frame.
        if (_shakeCount > 0 && _tfShakeRoot != null)
        {
            ///< 回归到(0, 0)
            tmpValueF = StepValue(_curShakeOffset.x, 0, _shakeSpeed * Time.deltaTime, out tmpStepType);

            // y is stepped only while x is still moving. Both start at the same magnitude and use
            // the same step, so they reach 0 together.
            if (tmpStepType == -1 || tmpStepType == 1)
            {
                _curShakeOffset.x = tmpValueF;
                _curShakeOffset.y = StepValue(_curShakeOffset.y, 0, _shakeSpeed * Time.deltaTime, out tmpStepType);
                _tfShakeRoot.localPosition = _curShakeOffset;  
            }
            else            //到达目标
            {
                // Arrival (stepType 0 or 2) uses up one count. Either a new corner is chosen for
                // the next trip, or, after the last trip, the root is put back at the origin.
                _shakeCount--;
                if (_shakeCount >= 1)
                    ShakeRandom(_shakeStrength);
                else
                    _tfShakeRoot.localPosition = Vector3.zero;
            }
        }
    }

    /// 初始化震动物体
    public void InitShakeRoot(Transform tfRoot, Transform tfBackground)
    {
        // The shake moves tfRoot through localPosition, and Update moves tfBackground for
        // parallax. Either one left null disables its effect.
        _tfShakeRoot = tfRoot;
        _tfBackgroundRoot = tfBackground;       // 背景根节点
    }


    //初始化容纳飞机的界面父结点 1.0新功能
    public void InitBattleUIRoot(Transform tfRoot)
    {
        _tfBattleUIRoot = tfRoot;
    }
    ///< 选择飞机
    public void SelectPlain(Transform airPlain)
    {
        // airPlain must be non-null. AddPlainSpeedRate, like Update, converts points into the
        // battle UI root's space.
        _tfAirPlain = airPlain;
        _tfAirRoot = airPlain.parent;
        // The virus and buff systems get the same plane transform, so call this before their
        // per-frame updates matter.
        virusSys.SetPlainTransform(airPlain);
        buffSys.SetPlainTransform(airPlain);
    }

    ///< 初始化辅助飞机
    public void InitHelpPlain(Transform helpAirPlane)
    {
        _tfHelpAirPlain = helpAirPlane;
        helpPlainMono = _tfHelpAirPlain.GetComponent<HelpAirPlainAIMono>();
    }

    ///< 辅助飞机的BUFF提供
    public void HelpAirPlainBuff(bool bFlag)
    {
        if (bFlag)
        {
            // Requires InitHelpPlain to have run first so helpPlainMono is set. The helper fires
            // at the current player plane.
            helpPlainMono.StartFire(_tfAirPlain);
            bulletSys.SetHelpFiring(true);
        }
        else
        {
            helpPlainMono.EndFire();
            bulletSys.SetHelpFiring(false);
        }
    }

    ///< 加载头顶伤害数字图片 
    public void InitNumAtlas(string numAtlas)
    {
        SpriteAtlas atlas = (SpriteAtlas)AssetSingleton<AssetLoaderMgr>.getInstance().loadAsset(numAtlas, true);
        BloodText.InitNumSprite(atlas);
    }
    ///< 战斗开始
    public void BattleStart()
    {
        bBattleStart = true;
        // BattleStart and BattleRelive only set flags. Movement and the subsystems stay idle until
        // BattlePause(false) as well.
        BattleRelive();
    }

    ///< 复活
    public void BattleRelive()
    {
        iTouchVirus = 88;
    }
    /// 战斗暂停
    public void BattlePause(bool bValue)
    {
        bBattlePause = bValue;
    }
    public bool GetBattlePause()
    {
        return bBattlePause;
    }
    ///< 战斗结束
    public void BattleEnd()
    {
        bBattleStart = false;
        bBattlePause = true;
        bPlainAIController = false;
        iTouchVirus = 88;
        plainSpeedRate = 1.0f;
        // 清除动态数据
        _tfAirPlain = null;
        _bPressed = false;
        _planeEnable = true;
        _sortingOrderVirus.Clear();
        _sortingOrderBuff = 8600;             // 需要
        // 清理可动态生成的预设
        bulletCollisionDetection.Clear();
        bulletBoomSys.Clear();
        skillBulletSys.Clear();
        childAirBulletSys.Clear();
        virusSys.Clear();
        bulletSys.Clear();
        buffSys.Clear();
        virusSys.SetUndeadState(0);     // 清除无敌状态（超过规定时间永久）
    }
    public int GetVirusSortingOrder(int nLevel)
    {
        int iValue = 0;
        // Higher levels get lower bands. Level 3 gives band 5, so the first call returns 5000 and
        // each later call adds 10.
        nLevel = 8 - nLevel;
        if (!_sortingOrderVirus.ContainsKey(nLevel))
        {
            iValue = nLevel * 1000;
            _sortingOrderVirus[nLevel] = iValue;
        }else
        {
            iValue = _sortingOrderVirus[nLevel];
            iValue += 10;
            // Wraps inside the band's 1000 range, which gives 100 distinct orders. For band 5:
            // 5990 is followed by 6000, which is at the limit, so it returns 5000.
            if (iValue >= (nLevel + 1) * 1000)
            {
                iValue = nLevel * 1000;
            }
            _sortingOrderVirus[nLevel] = iValue;
        }

        return iValue;
    }

    ///< 获取屏幕高度
    public float GetScreenHeight()
    {
        // Uses virusSys.screenHalf, not this class's screenHalf set in Start.
        return virusSys.screenHalf * 2;
    }

    ///< 获取玩家飞机位置
    public Vector3 GetPlainPos()
    {
        if(_tfAirPlain != null)
            return _tfAirPlain.localPosition;
        return Vector3.zero;
    }

    ///< 获取辅助玩家飞机的位置
    public Vector3 GetHelpPlainPos()
    {
        if (_tfHelpAirPlain != null)
            return _tfHelpAirPlain.localPosition;
        return Vector3.zero;
    }

    /// 设置无敌状态，杀毒无敌2, 全屏无敌1
    public void SetUndeadState(int state, float fTime, float fKeyTime)
    {
        // fTime counts down in Update and clears the state when it runs out. A non-positive fTime
        // skips that countdown, so the state stays until something else resets it, such as
        // BattleEnd.
        undeadStateTime = fTime;
        undeadStateKeyTime = fKeyTime;
        virusSys.SetUndeadState(state);
    }

    public void OnCreateVirusComplete(VirusData data)
    {
        // Lets the virus system report creation without knowing about Lua.
        if (createComplete != null)
        {
            createComplete(data);
        }
    }

    public void OnCreateVirusBlink(VirusData data)
    {
        if (createBlink != null)
        {
            createBlink(data);
        }
    }


    // 随机选择震动方向
    void ShakeRandom(float strength)
    {
        // Random.Range with ints excludes the upper bound, so dir is 1 to 4. Only one reroll is
        // made, so the same direction can still repeat.
        int dir = UnityEngine.Random.Range(1, 5);
        if (dir == _lastShakeDir)
        {
            dir = UnityEngine.Random.Range(1, 5);
        }

        // Each direction is a diagonal corner with both components at ±strength. ShakeUpdate then
        // moves the offset back to the origin.
        if (dir == 1)
        {
            _curShakeOffset.x = -strength;
            _curShakeOffset.y = strength;
        }
        else if (dir == 2)
        {
            _curShakeOffset.x = strength;
            _curShakeOffset.y = -strength;
        }
        else if (dir == 3)
        {
            _curShakeOffset.x = strength;
            _curShakeOffset.y = strength;
        }
        else if (dir == 4)
        {
            _curShakeOffset.x = -strength;
            _curShakeOffset.y = -strength;
        }

        _lastShakeDir = dir;
    }

    ///< 界面震动功能
    public void Shake(float strength, int count, float speed)
    {
        // count is the number of trips back to the origin. With a count of 0 or less, ShakeUpdate
        // does nothing and this first offset is never applied to the root.
        _shakeStrength = strength;
        _shakeCount = count;
        _shakeSpeed = speed;
        ShakeRandom(_shakeStrength);
    }

    ///< 隐藏飞机
    public void SetPlaneEnable(bool bFlag)
    {
        _planeEnable = bFlag;
    }

    ///< 设置飞机速度倍增
    public void AddPlainSpeedRate(float rate)
    {
        // Below 0.99 Update eases the plane toward the pointer at a limited speed, so the plane
        // trails the finger.
        if (plainSpeedRate < 0.99f)
        {
            plainSpeedRate += rate;

            ///< 回到阳间
            if (plainSpeedRate > 0.99f)
            {
                // When the rate crosses above 0.99, pressOffset is recomputed from the current
                // pointer and plane position. Without this, direct following would snap the plane
                // to the pointer plus the old offset. This requires _tfBattleUIRoot to be set.
                if (_tfAirPlain != null)
                {
                    pressOffset = StartUpScene._uiCamera.ScreenToWorldPoint(Input.mousePosition);        ///< 自然而然的转换到UI界面坐标系，不考虑foot坐标系
                    pressOffset = _tfBattleUIRoot.InverseTransformPoint(pressOffset);         // 世界坐标转换为本地局部坐标
                    pressOffset = _tfAirPlain.localPosition - pressOffset;
                }
            }
        }else
        {
            plainSpeedRate += rate;
        }
    }

    ///< 设置AI飞机的位置
    public void PlainAISetPos(Vector3 pos)
    {
        vPlainAIPos = pos;
    }

    void Update()
    {
        // Shake runs even before the battle starts or while it is paused.
        ShakeUpdate();

        if (_planeEnable)
        {
            // The press is ignored while AI control is on or while the pointer is over any
            // raycast-receiving UI element.
            if (Input.GetMouseButtonDown(0) && !bPlainAIController && !IsPointerOverGameObject())         ///< 使用Button后，通过手机上下滑动不起作用
            {
                if (!_bPressed)
                {
                    // pressOffset becomes the plane position minus the touch point, both in battle
                    // UI root space. Later frames add it back to the pointer, so the plane keeps
                    // its grab offset instead of jumping under the finger.
                    if (_tfAirPlain != null && _tfBattleUIRoot != null)
                    {
                        ComponentData cd = ComponentData.Get(UIManager.uiRoot);
                        pressOffset = StartUpScene._uiCamera.ScreenToWorldPoint(Input.mousePosition);
                        // 计算出来触摸的点
                        pressOffset = _tfBattleUIRoot.InverseTransformPoint(pressOffset);
                        // The touch point is stored on the UI root's ComponentData before the Lua
                        // ClickScreen handler is called.
                        cd.Pos = pressOffset;
                        // 然后在求取与之前飞机之前的偏差
                        pressOffset = _tfAirPlain.localPosition - pressOffset;
                        UIManager.CallLuaFuncCall("Battle:ClickScreen", UIManager.uiRoot);
                    }
                }
                // Set even when the plane or root is missing, so a later SelectPlain can move the
                // plane with a stale or zero offset.
                _bPressed = true;
            }
        }
        // Release is handled even while the plane is hidden, but not while AI control is on.
        if (Input.GetMouseButtonUp(0) && !bPlainAIController)
        {
            _bPressed = false;
            bulletSys.SetFiring(false);
            UIManager.CallLuaFuncParam("Battle:LoosenScreen", string.Empty, 0);
        }

        if (!bBattleStart)
            return;

        // Input above still runs, but nothing below does, including bullet explosions.
        if (iTouchVirus != 88)
            return;

        // Explosions keep animating while paused. Every update after the pause check freezes.
        bulletBoomSys.UpdatePerFrame();

        if(bBattlePause)
            return;


        if (_tfAirPlain != null && _tfBackgroundRoot!= null)
        {
            // The background shifts opposite to the plane by 1/32 of its position, clamped to ±10.
            // A plane at x=200 gives -6.25, and at x=400 gives -12.5, which clamps to -10.
            _curBackOffset.x = Mathf.Min(-_tfAirPlain.localPosition.x / 32f, 10);
            _curBackOffset.x = Mathf.Max(_curBackOffset.x, -10);
            _curBackOffset.y = Mathf.Min(-_tfAirPlain.localPosition.y / 32f, 10);
            _curBackOffset.y = Mathf.Max(_curBackOffset.y, -10);
            _tfBackgroundRoot.localPosition = _curBackOffset;
        }

        if (undeadStateTime > 0)
        {
            undeadStateTime -= Time.deltaTime;
            if (undeadStateTime <= 0)
            {
                virusSys.SetUndeadState(0);
            }

            // The key timer is nested, so it only counts while the main timer was still positive
            // this frame. When it expires, Lua receives -1.
            if (undeadStateKeyTime > 0)
            {
                undeadStateKeyTime -= Time.deltaTime;
                if (undeadStateKeyTime <= 0)
                {
                    UIManager.CallLuaFuncParam("Battle:SetUndeadState", string.Empty, -1);
                }
            }
        }

        if (_bPressed || bPlainAIController)
        {
            if (_tfAirPlain != null)
            {
                // Firing is turned on again every frame while pressed or AI-driven, and turned off
                // only on pointer release.
                if (bUseBulletSystem)
                {
                    bulletSys.SetFiring(true);
                }
                // 　玩家飞机移动
                if (bPlainAIController)             // AI 移动控制飞机位置
                {
                    tmpPos = vPlainAIPos;
                }else                               // 玩家移动控制飞机
                {
                    tmpPos = StartUpScene._uiCamera.ScreenToWorldPoint(Input.mousePosition);        ///< 自然而然的转换到UI界面坐标系，不考虑foot坐标系
                    tmpPos = _tfBattleUIRoot.InverseTransformPoint(tmpPos);         // 世界坐标转换为本地局部坐标
                    // Adding the grab offset saved at press time, or recomputed in
                    // AddPlainSpeedRate, turns the pointer position into the plane's target
                    // position.
                    tmpPos += pressOffset;
                }
                //　由于飞机是居中的，所以对于宽度作一个修正
                float ratio = 10f;
                // 对于右侧处理
                if (tmpPos.x > 0 && tmpPos.x + ratio > 320)
                {
                    // The target is clamped with a 10-unit margin to the ±320 width. x=315 gives
                    // 315+10>320, so it snaps to 300, while x=305 stays.
                    tmpPos.x = 320 - 2 * ratio;
                }
                else if (tmpPos.x < 0 && tmpPos.x - ratio < -320)
                {
                    tmpPos.x = -320 + 2 * ratio;
                }

                if (tmpPos.y > 0 && tmpPos.y + ratio > screenHalf)
                {
                    // Same rule vertically with screenHalf. When screenHalf is 568, y=560 becomes
                    // 548.
                    tmpPos.y = screenHalf - 2 * ratio;
                }
                else if (tmpPos.y < 0 && tmpPos.y - ratio < -screenHalf)
                {
                    tmpPos.y = -screenHalf + 2 * ratio;
                }

                // 判断是否要切换速度跑动模式（>=1.0后没有切换）
                if (plainSpeedRate < 0.99f)          // 切换到平滑过渡模式
                {
                    // The effective rate is plainSpeedRate raised to at least plainSpeedRateMin.
                    // The per-frame step is rate × deltaTime × plainSpeed. With rate 0.5, dt 0.02
                    // and speed 380, the plane moves 3.8 units toward the target, or lands exactly
                    // on it when the target is closer than that.
                    tmpValueF = Vector3.Distance(tmpPos, _tfAirPlain.localPosition);
                    offsetPos = tmpPos - _tfAirPlain.localPosition;
                    realPlainSpeedRate = plainSpeedRate;
                    if(plainSpeedRate < plainSpeedRateMin)
                        realPlainSpeedRate = plainSpeedRateMin;
                    // 完成一次最大运动只会产生一次修正
                    if (realPlainSpeedRate * Time.deltaTime * plainSpeed < tmpValueF)
                    {
                        // The step length is fixed, so this never overshoots the target.
                        tmpOneStep = offsetPos.normalized * (realPlainSpeedRate * Time.deltaTime * plainSpeed);
                        tmpPos = _tfAirPlain.localPosition + tmpOneStep;
                    }
                    // 直接抵达修正点
                }
                // Subsystems tick after this assignment, so they see this frame's plane position.
                // Collision detection runs after bullets and viruses have moved.
                _tfAirPlain.localPosition = tmpPos;
                
            }
        }

        ///< 子弹系统更新
        bulletSys.UpdatePerFrame();
        ///< 病毒系统
        virusSys.UpdatePerFrame();
        skillBulletSys.UpdatePerFrame();
        childAirBulletSys.UpdatePerFrame();
        ///< 子弹碰撞系统
        bulletCollisionDetection.UpdatePerFrame();
        buffSys.UpdatePerFrame();
    }

    /// <summary>
    /// 初始化病毒颜色
    /// </summary>
    public void InitVirusColors(params object[] args)
    {
        // Replaces the static color list. Each argument is unboxed to Color, so an argument of
        // another type throws InvalidCastException.
        VirusData.virusColor.Clear();
        for (int i = 0; i < args.Length - 1; ++i)
            VirusData.virusColor.Add((Color)args[i]);
    }
    /// <summary>
    /// 初始化不同病毒等级的火力
    /// </summary>
    public void InitVirusColorsLevel(params object[] args)
    {
        // Replaces the static per-level firepower list. Each argument is cast to BigNumber, so an
        // argument of another type throws.
        VirusData.huoliRate.Clear();
        for (int i = 0; i < args.Length - 1; ++i)
            VirusData.huoliRate.Add((BigNumber)args[i]);
    }

    ///< 判断是否触碰屏幕
    public static bool IsPointerOverGameObject()
    {
        // Builds a pointer event at the mouse position and raycasts through every raycaster of the
        // current EventSystem. Any hit counts, including non-interactive graphics.
        // EventSystem.current must exist.
        PointerEventData eventData = new PointerEventData(EventSystem.current);
        eventData.pressPosition = Input.mousePosition;
        eventData.position = Input.mousePosition;
        List<RaycastResult> list = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventData, list);
        return list.Count > 0;
    }

#region debug
    /// <summary>
    /// The static textures are built once on first use and reused across frames.
    /// </summary>
    private static Texture2D m_texture = null;
    private static Texture2D m_texture2 = null;
    private int width =10;
    private int height =10;
    private int offset;
    private bool bOnGUI = false;
    private bool bOnBulletGUI = false;
    private float fRadiusBulletGUI = 10;
    private Transform tfBulletGUI;
    public void OnGUI()
    {
        if (bOnGUI)
        {
            if (m_texture == null)
            {
                m_texture = new Texture2D(width, height);
                // offset recenters drawing vertically for screens whose height differs from 1280.
                // It is computed only when a texture is first created.
                offset = System.Math.Abs(Screen.height - 1280) / 2;
                for (int x = 0; x < 10; x++)
                {
                    for (int y = 0; y < 10; y++)
                    {
                        m_texture.SetPixel(x, y, Color.white);
                    }
                }
                m_texture.Apply();
            }
            // Draws each non-zero cell of the collision mask as an 8-pixel square, over a grid of
            // CENTER_X×2 by CENTER_Y×2 cells.
            for(int x = 0; x < bulletCollisionDetection.CENTER_X * 2; x++)
            {
                for(int y = 0; y < bulletCollisionDetection.CENTER_Y * 2; y++)
                {
                    if(bulletCollisionDetection.GetMask(x,y ) != 0)     // 背景色
                    {
                        GUI.DrawTexture(new Rect(x * 8, y * 8 - offset, 8, 8), m_texture);
                    }
                }
            }
        }


        if(bOnBulletGUI)
        {
            if (m_texture2 == null)
            {
                m_texture2 = new Texture2D(4, 4);
                offset = System.Math.Abs(Screen.height - 1280) / 2;
                for (int x = 0; x < 4; x++)
                {
                    for (int y = 0; y < 4; y++)
                    {
                        m_texture2.SetPixel(x, y, Color.white);
                    }
                }
                m_texture2.Apply();
            }
            if (tfBulletGUI != null)
            {
                // Maps the transform's centered local position to GUI coordinates. It shifts x by
                // 320 and flips y around 640, because GUI y grows downward.
                Vector3 offsetTmp = tfBulletGUI.localPosition;
                offsetTmp.x += 320;
                offsetTmp.y = -offsetTmp.y + 640 + offset;
                Vector3 circlePos = Vector3.zero;
                // Plots 72 four-pixel dots around tfBulletGUI at radius fRadiusBulletGUI.
                for (int i = 0; i < 72; i++)
                {
                    circlePos.x = Mathf.Cos(5 * i) * fRadiusBulletGUI;
                    circlePos.y = Mathf.Sin(5 * i) * fRadiusBulletGUI;
                    GUI.DrawTexture(new Rect(offsetTmp.x + circlePos.x, offsetTmp.y + circlePos.y, 4, 4), m_texture2);
                }
            }
        }
    }
    public void DrawCircleGUI(Transform tf, float fRadius)
    {
    }
#endregion
}
