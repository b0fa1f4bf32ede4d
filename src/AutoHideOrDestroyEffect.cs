/*
 * Watches the particle systems under its object after a play is started. Once every one of them
 * has stopped or outlived its main duration, it raises onDestroyEvent and then destroys or
 * deactivates the object. StartPlay or Replay must be called to arm the check. Update then polls
 * isStopped each frame, and the particle list is gathered once in Start, inactive children
 * included.
 */
using UnityEngine;
using SLua;

////////////////////////////////////////////////////////////////////////////
///特效播放自动/////
///隐藏销毁//////////
////////////////////////////////////////////////////////////////////////////
[CustomLuaClass]
public class AutoHideOrDestroyEffect : MonoBehaviour
{
    private float _fPlayStartTime;                              //记录开始播放的时间
    public EType _eType = EType.eAutoDestroy;                   //记录是自动隐藏还是自动销毁
    private bool _bStart;
    [HideInInspector]public event onDestroyDelegate onDestroyEvent;         //记录特效销毁记录的事件
    private ParticleSystem[] particleSystems;

    public enum EType
    {
        eNone = 0,
        eAutoDestroy = 1,
        eAutoHide = 2,
    }
    public delegate void onDestroyDelegate();
    
    void autoDestroy()//销毁自己
    {
        // Cleared first, so a hidden object that is reactivated stays idle until StartPlay or
        // Replay arms it again.
        _bStart = false;
        if (null != onDestroyEvent)
        {
            onDestroyEvent();
        }
        if (null != gameObject)
        {
            if (_eType == EType.eAutoDestroy)
            {
                GameObject.Destroy(gameObject);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Values above 2 map to eNone, which stops Update from ever acting; for example, 5 gives eNone
    /// and 1 gives eAutoDestroy.
    /// </summary>
    public void StartPlay(int iType = 0)//开始播放
    {
        if (iType > (int)EType.eAutoHide)
        {
            _eType = EType.eNone;
        }
        else
        {
            _eType = (EType)iType;
        }
        _fPlayStartTime = Time.time;
        _bStart = true;
    }

    /// <summary>
    /// Restarts the timer but keeps whatever mode StartPlay or the inspector last chose.
    /// </summary>
    public void Replay()
    {
        _fPlayStartTime = Time.time;
        _bStart = true;
    }

    public bool isStopped()//判断自己的状态
    {
        //检测物体都不存在
        if (null == gameObject)
        {
            return true;
        }
        // This stays false until Start fills the list; an empty list leaves it true, so an effect
        // with no particles ends on its first armed frame.
        var stopped = false;
        //对每一个子类型粒子做处理
        if (particleSystems!=null)
        {
            stopped = true;
            foreach (ParticleSystem particle in particleSystems)
            {
                var durationPassed = Time.time - _fPlayStartTime > particle.main.duration;
                stopped = stopped && (particle.isStopped || durationPassed);
            }
        }
        return stopped;
    }

    void Start()
    {
        particleSystems = gameObject.GetComponentsInChildren<ParticleSystem>(true);
    }

    void Update()
    {
        if (!_bStart)
        {
            return;
        }
        if (_eType == EType.eNone)
        {
            return;
        }
        if (isStopped())
        {
            autoDestroy();
        }
    }
}
