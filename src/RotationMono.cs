/*
 * Spins up to three transforms about their local Z axis, each at a current speed that eases toward
 * a goal speed every frame, with the angle scaled by one shared rate. Each target can run a cycle
 * of turning a set angle and then pausing, set through SetSleepTime. Target 1 can also run a timed
 * skill started by DoSkillAction. The skill spins it up toward eight times its goal, eases it
 * back, and reports two stages to a Lua callback before normal turning resumes. The direction is a
 * sign that is multiplied into every speed setter and flipped by ChangeDir.
 */
using UnityEngine;
using Utils;
using SLua;

[CustomLuaClass]
public class RotationMono : MonoBehaviour
{
    /// <summary>
    /// Goal speeds in degrees per second, with the sign giving the direction. Update moves the
    /// matching curSpeed toward these. speed3 starts negative, so by default the third target turns
    /// against the first two.
    /// </summary>
    public float speed1 = 100f;
    public float speed2 = 100f;
    public float speed3 = -100f;
    public bool randomDir = true;

    public Transform target1;
    public Transform target2;
    public Transform target3;

    /// <summary>
    /// Multiplies every angle applied in UpdateRotation and divides each sleep pause. It is set
    /// only through SetSpeedRate.
    /// </summary>
    private float virusSpeedRate = 1f;//病毒速度（波次）比率
    private float curSpeed1 = 1;
    private float curSpeed2 = 1;
    private float curSpeed3 = 1;
    /// <summary>
    /// Step that each UpdateSpeed call adds or removes. It is applied once per call, which means
    /// per frame and not per second, so a value of 0 stops all easing.
    /// </summary>
    private float changeSpeed = 1;//改变速度
    private float tmpValue;
    [SerializeField]
    private int curDir = 1;
    /// <summary>
    /// bSleepN turns on the turn-then-pause cycle for target N. fDurationN and fSleepN are its
    /// limits, and fAngleCountN and fSleepCountN are the running counters that reset to 0 when a
    /// pause ends.
    /// </summary>
    private bool bSleep1;
    private bool bSleep2;
    private bool bSleep3;
    private float fDuration1;
    private float fDuration2;
    private float fDuration3;
    private float fSleep1;
    private float fSleep2;
    private float fSleep3;
    private float fAngleCount1;
    private float fAngleCount2;
    private float fAngleCount3;
    private float fSleepCount1;
    private float fSleepCount2;
    private float fSleepCount3;

    private VirusData.DoActionCallback luaFuncCallback;
    private int virusID;

    /// <summary>
    /// Set by DoSkillAction. While it is true, target 1 runs only the skill sequence and skips its
    /// sleep or normal branch; bSendEvent keeps the stage-1 callback to a single call.
    /// </summary>
    private bool bFeiBiaoBingDuSkill;//是否飞镖病毒技能
    private float skillRotateTime;
    private float skillSleepTime;
    private bool bSendEvent;

    void Awake()
    {
        if (target1 == null)
        {
            target1 = transform;
        }

        // Direction comes from frame parity, so all instances that wake on the same frame
        // share one direction. A clone keeps its original's direction (curDir is serialized, the
        // speeds carry it) and turns it by its own.
        int dir = randomDir ? (Time.frameCount % 2 == 0 ? -1 : 1) : 1;
        curDir = curDir * dir;

        speed1 = speed1 * dir;
        speed2 = speed2 * dir;
        speed3 = speed3 * dir;

        curSpeed1 = speed1;
        curSpeed2 = speed2;
        curSpeed3 = speed3;
    }

    /// <summary>
    /// targetFlag 1..3 picks the target and any other value is ignored. Only the goal changes; the
    /// current speed eases toward it in Update. The speed turns in the current direction.
    /// </summary>
    public void SetSpeed(float fSpeed, int targetFlag = 1)
    {
        if (targetFlag == 1)
        {
            speed1 = fSpeed * curDir;
        }
        else if (targetFlag == 2)
        {
            speed2 = fSpeed * curDir;
        }
        else if (targetFlag == 3)
        {
            speed3 = fSpeed * curDir;
        }
    }

    /// <summary>
    /// Sets the current speed directly and skips the easing, for example for an instant jump. The
    /// speed turns in the current direction.
    /// </summary>
    public void SetCurSpeed(float fSpeed, int targetFlag = 1)
    {
        if (targetFlag == 1)
        {
            curSpeed1 = fSpeed * curDir;
        }
        else if (targetFlag == 2)
        {
            curSpeed2 = fSpeed * curDir;
        }
        else if (targetFlag == 3)
        {
            curSpeed3 = fSpeed * curDir;
        }
    }

    public void SetChangeSpeed(float fSpeed)
    {
        changeSpeed = fSpeed;
    }

    /// <summary>
    /// Passing the current direction does nothing. Any other value flips once, so SetDir(-1) with
    /// curDir 1 negates curDir and all three goal speeds.
    /// </summary>
    public void SetDir(int dir)
    {
        if (dir != curDir)
            ChangeDir();
    }

    /// <summary>
    /// The curSpeed fields are not negated, so each target eases through zero at changeSpeed per
    /// frame. For example, curSpeed 100 moving toward a new goal of -100 with a step of 1 takes 200
    /// frames.
    /// </summary>
    public void ChangeDir()
    {
        curDir = curDir * -1;
        // The direction lives in the target speeds (folded in by Awake), so they turn with it.
        speed1 = -speed1;
        speed2 = -speed2;
        speed3 = -speed3;
    }

    void UpdateRotation(Transform target, float fAngle)
    {
        // Transform.Rotate uses local space by default, so each target spins in its own plane at
        // the given angle times virusSpeedRate.
        target.Rotate(Vector3.forward, fAngle * virusSpeedRate);
    }

    /// <summary>
    /// Moves curSpeed toward targetSpeed by at most changePer without overshooting, and leaves it
    /// alone inside ±0.01. Example: 100 toward 800 with a step of 20 gives 120.
    /// </summary>
    float UpdateSpeed(float curSpeed, float targetSpeed, float changePer)
    {
        tmpValue = curSpeed - targetSpeed;
        if(tmpValue > 0.01f)
        {
            curSpeed = curSpeed - changePer;
            if(curSpeed < targetSpeed)
            {
                curSpeed = targetSpeed;
            }
        }
        else if(tmpValue < -0.01f)
        {
            curSpeed = curSpeed + changePer;
            if(curSpeed > targetSpeed)
            {
                curSpeed = targetSpeed;
            }
        }

        return curSpeed;
    }

    void Update()
    {
        if (target1 != null)
        {
            if (bFeiBiaoBingDuSkill)
            {
                // While the battle is paused, target 1 neither turns nor counts down either skill
                // timer.
                if (!BattleManager.getInstance().GetBattlePause())
                {
                    skillRotateTime -= Time.deltaTime;
                    if (skillRotateTime > 0)
                    {//旋转
                        // The step of 20 is per frame. With speed1 at 100 the goal is 800, which
                        // the speed reaches after 35 frames.
                        curSpeed1 = UpdateSpeed(curSpeed1, speed1 * 8, 20);
                        UpdateRotation(target1, Time.deltaTime * curSpeed1);
                    }
                    else
                    {//停止
                        // The sleep countdown below runs during this ease-back and does not wait
                        // until curSpeed reaches speed1.
                        curSpeed1 = UpdateSpeed(curSpeed1, speed1, 30);
                        UpdateRotation(target1, Time.deltaTime * curSpeed1);

                        //停止后停顿一段
                        if (!bSendEvent && luaFuncCallback != null)
                        {
                            bSendEvent = true;
                            luaFuncCallback(virusID, 1);
                        }

                        skillSleepTime -= Time.deltaTime;
                        if(skillSleepTime <= 0)
                        {
                            // Clearing the flag sends target 1 back to its sleep or normal branch
                            // on the next frame, so callback 2 fires only once per skill.
                            bFeiBiaoBingDuSkill = false;
                            if (luaFuncCallback != null)
                            {
                                luaFuncCallback(virusID, 2);
                            }
                        }
                    }
                }
            }
            else if (bSleep1)
            {
                // fDuration is in accumulated degrees (either way round) and fSleep is in seconds. The pause is
                // scaled by the rate, so with a rate of 2 and fSleep of 1 the pause lasts 0.5 s.
                if (fAngleCount1 >= fDuration1)
                {
                    // During the pause curSpeed is neither eased nor applied, so turning resumes
                    // at the speed it had.
                    fSleepCount1 += Time.deltaTime;
                    if (fSleepCount1 * virusSpeedRate >= fSleep1)
                    {
                        fAngleCount1 = 0;
                        fSleepCount1 = 0;
                    }
                }
                else
                {
                    curSpeed1 = UpdateSpeed(curSpeed1, speed1, changeSpeed);
                    // The count uses the unscaled angle, so with a rate of 2 the target turns
                    // about twice fDuration on screen before pausing. The last frame can carry the
                    // count past fDuration, and that excess is dropped at the reset to 0.
                    fAngleCount1 += Mathf.Abs(Time.deltaTime * curSpeed1);
                    UpdateRotation(target1, Time.deltaTime * curSpeed1);
                }
            }
            else
            {
                curSpeed1 = UpdateSpeed(curSpeed1, speed1, changeSpeed);
                UpdateRotation(target1, Time.deltaTime * curSpeed1);
            }
        }

        if (target2 != null)
        {
            // Targets 2 and 3 run the same cycle as target 1 but never take part in the skill.
            if (bSleep2)
            {
                if (fAngleCount2 >= fDuration2)
                {
                    fSleepCount2 += Time.deltaTime;
                    if (fSleepCount2 * virusSpeedRate >= fSleep2)
                    {
                        fAngleCount2 = 0;
                        fSleepCount2 = 0;
                    }
                }
                else
                {
                    curSpeed2 = UpdateSpeed(curSpeed2, speed2, changeSpeed);
                    fAngleCount2 += Mathf.Abs(Time.deltaTime * curSpeed2);
                    UpdateRotation(target2, Time.deltaTime * curSpeed2);
                }
            }
            else
            {
                curSpeed2 = UpdateSpeed(curSpeed2, speed2, changeSpeed);
                UpdateRotation(target2, Time.deltaTime * curSpeed2);
            }
        }

        if (target3 != null)
        {
            if (bSleep3)
            {
                if (fAngleCount3 >= fDuration3)
                {
                    fSleepCount3 += Time.deltaTime;
                    if (fSleepCount3 * virusSpeedRate >= fSleep3)
                    {
                        fAngleCount3 = 0;
                        fSleepCount3 = 0;
                    }
                }
                else
                {
                    curSpeed3 = UpdateSpeed(curSpeed3, speed3, changeSpeed);
                    fAngleCount3 += Mathf.Abs(Time.deltaTime * curSpeed3);
                    UpdateRotation(target3, Time.deltaTime * curSpeed3);
                }
            }
            else
            {
                curSpeed3 = UpdateSpeed(curSpeed3, speed3, changeSpeed);
                UpdateRotation(target3, Time.deltaTime * curSpeed3);
            }
        }
    }

    /// <summary>
    /// n is in degrees and s is in seconds, and an iFlag outside 1..3 is ignored. Once a target is
    /// turned on here it stays on, and the counters are not reset, so a new duration is checked
    /// against the angle already counted.
    /// </summary>
    public void SetSleepTime(float n, float s, int iFlag)
    {
        if (iFlag == 1)
        {
            bSleep1 = true;
            fDuration1 = n;
            fSleep1 = s;
        }
        else if (iFlag == 2)
        {
            bSleep2 = true;
            fDuration2 = n;
            fSleep2 = s;
        }
        else if (iFlag == 3)
        {
            bSleep3 = true;
            fDuration3 = n;
            fSleep3 = s;
        }

    }

    /// <summary>
    /// A rate of 0 stops all turning and makes any pause with fSleep above 0 last forever.
    /// </summary>
    public void SetSpeedRate(float rate)
    {
        virusSpeedRate = rate;
    }

    /// <summary>
    /// Calling this again mid-skill restarts both timers and re-arms the stage-1 callback. Targets
    /// 2 and 3 are unaffected.
    /// </summary>
    public void DoSkillAction(int id, float rotateTime, float sleepTime, VirusData.DoActionCallback callback)
    {
        bSendEvent = false;
        bFeiBiaoBingDuSkill = true;
        skillRotateTime = rotateTime;
        skillSleepTime = sleepTime;
        virusID = id;
        luaFuncCallback = callback;
    }
}
