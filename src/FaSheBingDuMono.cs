/*
 * Drives a squash-and-stretch animation on the object's Y scale from two shared keyframe tables: a
 * move pulse that repeats with a pause between loops, and a one-shot skill sequence started by
 * DoSkillAction. Each frame, Update picks a table and calls UpdateAction, which takes keys from
 * GetNextKey and interpolates between them. The codes it returns tell Update when to fire the
 * callback and when to start the pause. SetSpeedRate scales both the playback time and the pause.
 */
using SLua;
using System;
using System.Collections.Generic;
using UnityEngine;

[CustomLuaClass]
public class FaSheBingDuMono : MonoBehaviour
{
    /// <summary>
    /// Built by the first Awake and shared by every instance; each key's time is the length of the
    /// segment that leads to its value.
    /// </summary>
    private static List<KeyFrameData> listKeyFrameMove;

    private static List<KeyFrameData> listKeyFrameSkill;

    private KeyFrameData tmpData;

    /// <summary>
    /// Key currently being approached; null makes the next UpdateAction restart from the first key
    /// with a start value of 1.
    /// </summary>
    private KeyFrameData curData;

    private int curKey;

    /// <summary>
    /// Y scale reached at the end of the previous segment, used as the interpolation start.
    /// </summary>
    private float lastKeyValue;

    private float tmpValue;

    private float tmpPercent;

    /// <summary>
    /// Real seconds spent in the current segment; multiplying by virusSpeedRate gives table time.
    /// </summary>
    private float usedTime;

    /// <summary>
    /// While positive, Update does nothing but count it down.
    /// </summary>
    private float sleepTime;

    private int tmpCode;

    private float tmpUsedTime;

    private bool doingSkillAction;

    private VirusData.DoActionCallback luaFuncCallback;

    private int virusID;

    private float virusSpeedRate = 1f;

    public float loopInternal = 2f;

    /// <summary>
    /// Only y is ever written, so x and z are forced to 1.
    /// </summary>
    private Vector3 tmpScale = Vector3.one;

    private void Awake()
    {
        if (listKeyFrameMove == null)
        {
            listKeyFrameMove = new List<KeyFrameData>();
            tmpData = new KeyFrameData();
            tmpData.time = 0f;
            tmpData.value = 1f;
            listKeyFrameMove.Add(tmpData);
            tmpData = new KeyFrameData();
            tmpData.time = 0.2f;
            tmpData.value = 0.8f;
            listKeyFrameMove.Add(tmpData);
            tmpData = new KeyFrameData();
            tmpData.time = 0.2f;
            tmpData.value = 1f;
            listKeyFrameMove.Add(tmpData);
        }
        if (listKeyFrameSkill == null)
        {
            listKeyFrameSkill = new List<KeyFrameData>();
            tmpData = new KeyFrameData();
            tmpData.time = 0f;
            tmpData.value = 1f;
            listKeyFrameSkill.Add(tmpData);
            tmpData = new KeyFrameData();
            tmpData.time = 0.2f;
            tmpData.value = 1.2f;
            listKeyFrameSkill.Add(tmpData);
            // This zero-length event key holds 1.2 and makes UpdateAction return 1, which Update
            // passes to the callback.
            tmpData = new KeyFrameData();
            tmpData.time = 0f;
            tmpData.value = 1.2f;
            tmpData.isEvent = true;
            listKeyFrameSkill.Add(tmpData);
            tmpData = new KeyFrameData();
            tmpData.time = 0.2f;
            tmpData.value = 0.8f;
            listKeyFrameSkill.Add(tmpData);
            tmpData = new KeyFrameData();
            tmpData.time = 0.2f;
            tmpData.value = 1.1f;
            listKeyFrameSkill.Add(tmpData);
            tmpData = new KeyFrameData();
            tmpData.time = 0.2f;
            tmpData.value = 1f;
            listKeyFrameSkill.Add(tmpData);
        }
    }

    public void SetRotation(Vector3 direction)
    {
        // Turns the object so its local up axis points along direction.
        base.transform.localRotation = Quaternion.FromToRotation(Vector3.up, direction);
    }

    private float LerpScaleY(float startValue, float endValue, float percent)
    {
        return startValue + (endValue - startValue) * percent;
    }

    private KeyFrameData GetNextKey(List<KeyFrameData> listData)
    {
        if (listData.Count <= curKey)
        {
            return null;
        }
        tmpData = listData[curKey];
        curKey++;
        return tmpData;
    }

    /// <summary>
    /// Returns -1 for an empty table, 0 after updating the scale, 1 while on an event key, and 2
    /// when the table is finished.
    /// </summary>
    private int UpdateAction(List<KeyFrameData> listData)
    {
        if (listData.Count == 0)
        {
            return -1;
        }
        usedTime += Time.deltaTime;
        tmpUsedTime = usedTime * virusSpeedRate;

        if (curData == null)
        {
            lastKeyValue = 1f;
            curData = GetNextKey(listData);
        }
        // At most one key is passed per frame.
        if (tmpUsedTime > curData.time)
        {
            lastKeyValue = curData.value;
            // Keeps the overshoot: with rate 2 and usedTime 0.12, table time 0.24 passes a 0.2
            // key, usedTime becomes 0.02 and table time 0.04.
            usedTime -= curData.time / virusSpeedRate;
            tmpUsedTime = usedTime * virusSpeedRate;
            curData = GetNextKey(listData);
            if (curData == null)
            {
                return 2;
            }
        }
        // Returns before touching the scale, so the scale holds on the event frame.
        if (curData.isEvent)
        {
            return 1;
        }
        // Keys shorter than 0.01 snap straight to their value instead of dividing by a near-zero
        // time.
        tmpPercent = curData.time < 0.01f ? 1f : Mathf.Clamp01(tmpUsedTime / curData.time);
        tmpValue = LerpScaleY(lastKeyValue, curData.value, tmpPercent);
        tmpScale.y = tmpValue;
        base.transform.localScale = tmpScale;
        return 0;
    }

    public void DoSkillAction(int id, VirusData.DoActionCallback callback)
    {
        // Resetting the key index and curData cuts off any move cycle in progress, and clearing
        // sleepTime lets the skill start on the next frame.
        curKey = 0;
        usedTime = 0f;
        curData = null;
        sleepTime = 0f;
        doingSkillAction = true;
        virusID = id;
        luaFuncCallback = callback;
    }

    private void Update()
    {
        if (sleepTime > 0f)
        {
            sleepTime -= Time.deltaTime;
            if (sleepTime > 0f)
            {
                return;
            }
        }
        if (doingSkillAction)
        {
            tmpCode = UpdateAction(listKeyFrameSkill);
            if (tmpCode == -1 || tmpCode == 2)
            {
                curKey = 0;
                usedTime = 0f;
                // The pause scales with speed: loopInternal 2 at rate 0.5 gives 4 seconds.
                sleepTime = loopInternal / virusSpeedRate;
                doingSkillAction = false;
                if (luaFuncCallback != null)
                {
                    luaFuncCallback(virusID, 2);
                }
            }
            else if (tmpCode == 1 && luaFuncCallback != null)
            {
                luaFuncCallback(virusID, 1);
            }
            return;
        }
        tmpCode = UpdateAction(listKeyFrameMove);
        if (tmpCode == -1 || tmpCode == 2)
        {
            curKey = 0;
            usedTime = 0f;
            sleepTime = loopInternal / virusSpeedRate;
            doingSkillAction = false;
        }
    }

    public void SetSpeedRate(float rate)
    {
        virusSpeedRate = rate;
    }
}
