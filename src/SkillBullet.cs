/*
 * Defines bullet states and a Lua-exposed record of a skill bullet's motion, damage, timing and
 * explosion entries. The methods add, remove, clear and fetch entries in skillExplodeDatas by
 * index.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using SLua;
public enum SkullState
{
    Invalid = 0,
    Going,      ///飞行中
    BindAirHead,   ///绑定在机头上装饰物
    Dead,       ///死亡
    Event_Fly_ENd,
}
[CustomLuaClass]
public class SkillBulletData
{
    public int id;
    /// <summary>
    /// Holds a SkullState cast to int, starting at Invalid.
    /// </summary>
    public int state = (int)SkullState.Invalid;
    public int nFlyType = 0;
    public int ownerid;
    public float radius;
    public Transform obj;
    public int nAttackCount = 99999;
    public Vector3 dir;
    public float speed;
    public float scaleSpeed;

    public float rotateSpeed = 210.0F;

    public bool isLeft = true;
    public BigNumber power;
    public float intervalTime;
    public List<int> collisions;
    public List<SkillExplodeData> skillExplodeDatas = new List<SkillExplodeData>();
    /// <summary>
    /// None of the methods below reads or changes this second list.
    /// </summary>
    public List<SkillExplodeData> _updateskillExplodeDatas = new List<SkillExplodeData>();
    public bool bCheckCollsion = true;
    public Transform bind;

    public SkillBulletData belongAirHead = null;
    //纵向加速度
    public float AccelerationPeriod = 0.3F;
    //夹角变化速率
    public float AngleSpeed = 3F;

    public Vector3 headingTo;

    public Vector2 fightRange = Vector2.zero; 

    public GameObject tarGo;

    // 持续的时间
    public float MaxRatTime;

    //已经消耗掉的时间
    public float passTime;
    public double shootTime = 0;
    public void SetSkillExplodeData(SkillExplodeData _skillExplodeData)
    {
        skillExplodeDatas.Add(_skillExplodeData);
    }
    public void RemoveSkillExplodeData(SkillExplodeData _skillExplodeData)
    {
        skillExplodeDatas.Remove(_skillExplodeData);
    }
    public void ClearSkillExplodeData(){
        skillExplodeDatas.Clear();
    }
    public SkillExplodeData GetSkillExplodeData(int index)
    {
        // An index at or beyond Count returns null instead of throwing.
        if (skillExplodeDatas.Count > index)
        {
            return skillExplodeDatas[index];
        }
        return null;
    }
}
