/*
 * Links two viruses: at a fixed interval it moves a set amount of blood from the target to the
 * sucker, slows both to half speed, and draws a scrolling chain between their edges. StartSuck
 * arms it with both VirusData and its limits. Update ends the link through Stop when either virus
 * dies, they drift apart, maxSuckTime runs out, the target's blood no longer compares above the
 * amount, or the sucker's blood compares above its bloodHole. Stop puts both speed rates back to 1
 * and drops both references.
 */
using sluaAux;
using System.Collections.Generic;
using UnityEngine;

[SLua.CustomLuaClass]
public class SuckBloodLinkMono : MonoBehaviour
{
    public Transform suckerObj;
    public Transform targetObj;
    public float fMoveSpeed = 3.0f;
    public float fPerSize = 10.0f;
    public Transform linkRotate;
    public Transform linkMove;

    private VirusData suckerData;//吸血
    private VirusData targetData;//被吸
    private float suckerRadius = 1f;
    private float targetRadius = 1f;

    private float tmpMovedTime;
    private Vector3 tmpPos = Vector3.zero;
    private Vector3 tmpDir;
    private float tmpDis;

    private bool bPlaying;
    private float maxDistance = 1f;
    private float maxSuckTime;
    private float suckInterval;
    private float suckPercent;

    private float suckTime;
    private BigNumber suckBlood;

    private List<Transform> _listChildren = new List<Transform>();

    void Start()
    {
        // Only children named link1..link8 under linkMove are kept, and UpdateChildren does
        // nothing unless all eight are found.
        for (int i = 1; i <= 8; i++)
        {
            Transform tmpTF = linkMove.Find("link" + i);
            if(tmpTF != null)
            {
                _listChildren.Add(tmpTF);
            }
        }
    }

    void UpdateChildren(float dis)
    {
        if (_listChildren.Count >= 8)
        {
            // Each link covers 42 units, plus one spare. A gap of 100 gives ceil(2.38) = 3, so
            // index is 4 and links 0..4 are shown; any gap above 210 shows all eight.
            int index = Mathf.CeilToInt(dis / 42);
            index = index + 1; // 多留一个
            for (int i = 0; i < 8; i++)
            {
                if (i <= index)
                {
                    _listChildren[i].gameObject.SetActive(true);
                }
                else
                {
                    _listChildren[i].gameObject.SetActive(false);
                }
            }
        }
    }

    void Update()
    {
        if (!bPlaying)
        {
            return;
        }

        if (suckerData.IsDead() || targetData.IsDead())
        {
            Stop();
            return;
        }

        suckerRadius = suckerData.GetCurRadius();
        targetRadius = targetData.GetCurRadius();

        tmpDis = Vector3.Distance(suckerObj.localPosition, targetObj.localPosition);
        if ((maxDistance + suckerRadius + targetRadius) < tmpDis)
        {
            Stop();
            return;
        }

        tmpMovedTime += Time.deltaTime;
        suckTime += Time.deltaTime;
        // The time limit is checked before the interval, so a tick due on the last frame is not
        // taken.
        if(tmpMovedTime >= maxSuckTime)
        {
            Stop();
            return;
        }
        else
        {
            // The remainder carries over: with an interval of 0.5, a suckTime of 0.52 becomes
            // 0.02. At most one transfer happens per frame.
            if (suckTime > suckInterval)
            {
                suckTime = suckTime - suckInterval;
                // Blood moves only when Compare gives 1; otherwise the link ends without taking
                // any.
                if (targetData.blood.Compare(suckBlood) == 1)
                {
                    targetData.blood.Sub(suckBlood);
                    targetData.bloodText.ShowBlood(targetData.blood);
                    suckerData.AddBloodBigNumber(suckBlood, 0.0f);

                    // mono3 is stopped on each transfer and played again at the end of this same
                    // Update unless the sucker check below ends the link.
                    if (suckerData.mono3 != null)
                    {
                        suckerData.mono3.Stop();
                    }

                    if (suckerData.blood.Compare(suckerData.bloodHole) == 1)
                    {
                        Stop();
                        return;
                    }
                }
                else
                {
                    Stop();
                    return;
                }
            }
        }

        // C# % keeps the sign, so the offset runs from 0 toward -fPerSize. With speed 3, size 10
        // and t = 4, it is -2, and the cycle repeats every 10/3 s.
        tmpPos.y = -(tmpMovedTime * fMoveSpeed) % fPerSize;
        linkMove.localPosition = tmpPos;


        // The gap between the two edges. One unit or less hides the chain.
        tmpDis = tmpDis - suckerRadius - targetRadius;
        if (tmpDis <= 1f)
        {
            linkMove.gameObject.SetActive(false);
        }
        else
        {
            linkMove.gameObject.SetActive(true);

            // update children
            UpdateChildren(tmpDis);
        }
        // The vector points at the target and has length suckerRadius plus half the gap, so
        // linkRotate sits at the middle of the gap with its up axis along the link.
        tmpDir = (suckerRadius + tmpDis / 2f)  * (targetObj.localPosition - suckerObj.localPosition).normalized;
        linkRotate.localPosition = suckerObj.localPosition + tmpDir;
        linkRotate.localRotation = Quaternion.FromToRotation(Vector3.up, tmpDir);

        // 设置速度
        suckerData.SetSpeedRate(0.5f);
        targetData.SetSpeedRate(0.5f);

        // 播放光波动画
        if (suckerData.mono3 != null)
        {
            suckerData.mono3.Play(0.5f);
        }
    }

    public void StartSuck(VirusData self, VirusData target, float maxdistance, float maxTime, float fInterval, int percent)
    {
        bPlaying = true;

        tmpMovedTime = 0f;
        suckTime = 0f;
        suckerObj = self.obj;
        targetObj = target.obj;

        suckerData = self;
        targetData = target;
        maxDistance = maxdistance;
        maxSuckTime = maxTime;
        suckInterval = fInterval;
        suckPercent = percent;

        // The amount comes from the first StartSuck only. Later calls with another sucker or
        // percent reuse it, and percent 1 skips the Mut step.
        if (suckBlood == null)
        {
            suckBlood = new BigNumber(self.bloodHole);
            if (percent == 1)
            {
                suckBlood.Des(BigNumber.New("100"), false);
            }
            else
            {
                suckBlood.Mut(BigNumber.New(percent.ToString()));
                suckBlood.Des(BigNumber.New("100"), false);
            }
        }
    }

    /// <summary>
    /// linkMove is used unconditionally here, while the VirusData references are null-checked, so
    /// repeated calls are harmless.
    /// </summary>
    public void Stop()
    {
        bPlaying = false;
        linkMove.gameObject.SetActive(false);

        if (suckerData != null)
        {
            suckerData.SetSpeedRate(1f);
        }
        if (targetData != null)
        {
            targetData.SetSpeedRate(1f);
        }

        suckerData = null;
        targetData = null;
    }

    public bool IsSucking()
    {
        return bPlaying;
    }

    void OnDestroy()
    {
        Stop();
    }
}
