/*
 * Plays a frame animation over a fixed list of GameObjects, one per frame, by moving the current
 * frame's object to the first frame's position and the previous one far off. Init parks all of
 * them, so nothing shows until a frame is set. Delay, looping, play count, reverse play and Pause
 * follow the same rules as PListMonoSpriteRender. The one difference is that the end of a pass is
 * handled on the tick after the last frame rather than one frameSpeed later. Blinking applies one
 * alpha to every frame object.
 */
using System.Collections.Generic;
using UnityEngine;
using SLua;
using UnityEngine.UI;
using DG.Tweening;

[CustomLuaClass]
public class PListSimpleSpriteRender : MonoBehaviour
{    
    /// <summary>
    /// Read once in Init to set frameCount, so frames added afterwards are not played.
    /// </summary>
    public List<GameObject> _PList = new List<GameObject>();
    public float frameSpeed = 0.2f;    // 每帧时间
    public bool bStartOnAwake = true;        // 是否启动时候播放
    public bool bLoop = true;                // 是否循环播放,如果循环播放的话，如何设置了播放次数也无效
    public bool bShowFirstWhenStop = true;    // 是否在停止的时候显示第一帧

    public float delay = 0F;
    public float fLoopInterval = 0F;  //循环播放的时候等待的时间  

    public bool bLoopIntervalHide = false;
    public bool bPlayOverHide = false; //循环播放次数结束后，是否关闭不可见 play可以设置是否结束后关闭对象

    public bool bPauseByBattle = false;

    public delegate void onFinishDelegate(GameObject go, int iParam);
    public onFinishDelegate onFinish;

    public delegate void onKeyFrameDelegate(GameObject go, int iParam);
    public onFinishDelegate onKeyFrame;

    public int iParam;

    /// <summary>
    /// The frame object now at pos; every other frame sits at farAwayPos.
    /// </summary>
    [HideInInspector]
    GameObject curFrameObj;

    float fStartTime;    //播放起始时间
    float nextFrameTime;    

    int frameCount;    //程序中动态获得的帧总数
   
    int nCurFrame = 0; //当前播放的帧数
    bool bStop = false;         //是否播放
    int _playTimes = 1;
    bool bReverse = false;         // 是否播放倒序

    bool bInit = false;  // 以为awake和start都是在同帧调用第，这里用来表示是否已经进行初始化（init）

    bool bReStart = true;  // 暂停后开始播放， 需不需要重新从第一帧播放，默认要重新播放

    Sprite tmpSprite;

    Vector3 farAwayPos = new Vector3(9999, 0, 0);   // 把对象移动到很远的地方，而不是隐藏
    /// <summary>
    /// Taken from _PList[0] before Init moves it away; every frame is shown here.
    /// </summary>
    Vector3 pos;

    // 是否正在播放
    public bool isPlaying
    {
        get { return !bStop; }
    }

    // 设置当前播放的帧
    public int mKeyframe = -1;
    /// <summary>
    /// The keyframe test uses the logical index; reverse play then mirrors it, so with 4 frames a
    /// request for 0 shows _PList[3]. -1 hides the current frame.
    /// </summary>
    public void SetSprite(int nFrame)
    {
        if (frameCount <= 0)
            return;

        if (mKeyframe != -1 && nFrame == mKeyframe)
        {
            if (onKeyFrame != null)
            {
                onKeyFrame(gameObject, iParam);
            }
        }

        if (bReverse && nFrame >= 0)
        {
            nFrame = frameCount - nFrame - 1;
        }

        if (nFrame == -1)
        {
            curFrameObj.transform.localPosition = farAwayPos;            
            return;
        }

        // When the object is already current it is only moved back to pos, which matters after a
        // -1 hide.
        if (curFrameObj == _PList[nFrame])
        {            
            curFrameObj.transform.localPosition = pos;
            return;
        }
        else
        {   
            curFrameObj.transform.localPosition = farAwayPos;
            curFrameObj = _PList[nFrame];
            curFrameObj.transform.localPosition = pos;
            return;
        }
    }

    static Quaternion rotateZero = Quaternion.identity;

    /// <summary>
    /// Guarded by bInit; an empty _PList logs and leaves frameCount 0, so Update and SetSprite
    /// return at once.
    /// </summary>
    public void Init()
    {
        if (bInit)
            return;

        bInit = true;
        frameCount = _PList.Count;
        if (frameCount == 0)
        {
            Debug.LogError("PListSimpleSpriteRender: 未指定序列帧对象!!!   gameObject = " + transform.name);
            return;
        }

        pos = _PList[0].transform.localPosition;
        bStop = !bStartOnAwake;
        fStartTime = Time.time;

        curFrameObj = _PList[0];
        for (int i = 0; i < frameCount; i++)
        {
            _PList[i].transform.localPosition = farAwayPos;
        }
    }

    void Awake()
    {
        Init();
    }


    /// <summary>
    /// Only the advance branch waits for nextFrameTime, so the tick after the last frame ends the
    /// pass at once. With bLoop and no interval that tick rewinds, but shows frame 0 only if
    /// frameSpeed has already passed; otherwise the next advance does.
    /// </summary>
    void Update()
    {
        if (frameCount <= 0)
            return;
        if (bPauseByBattle)
        {
            if (BattleManager.getInstance().GetBattlePause())
                return;
        }

        //如果停止播放了 并且当前帧数达到了要求，那么久直接返回不再递归播放
        if (bStop && nCurFrame == frameCount)
        {
            return;
        }
        //这个地方 对应的是 lua的 stop方法 
        if (bStop)
        {
            return;
        }

        if (Time.time < fStartTime + delay)
            return;

        // Blinking runs every tick after the delay, apart from frameSpeed.
        UpdateBlink();

        if (nCurFrame < frameCount)
        {
            if (Time.time <= nextFrameTime)
                return;

            nextFrameTime = Time.time + frameSpeed;
            SetSprite(nCurFrame);
            nCurFrame = nCurFrame + 1;
        }
        else if (nCurFrame == frameCount)
        {            
            if (!bLoop)
            {
                _playTimes--;
                if (_playTimes <= 0)
                {                    
                    // Deactivating stops later Update calls; onFinish still runs after it.
                    gameObject.SetActive(!bPlayOverHide);
                    bStop = true;
                    if (bShowFirstWhenStop)
                        SetSprite(0);
                    if (onFinish != null)
                    {                        
                        onFinish(gameObject, iParam);                        
                    }
                }
                else
                {
                    // Another pass of the frames.
                    nCurFrame = 0;
                }
            }
            else
            {
                nCurFrame = 0;
                if (fLoopInterval == 0)
                {
                    if (Time.time > nextFrameTime)
                    {
                        nextFrameTime = Time.time + frameSpeed;
                        SetSprite(nCurFrame);
                        nCurFrame = nCurFrame + 1;
                    }
                }
                else
                {
                    // Frame 0 appears from the advance branch once the interval has passed.
                    nextFrameTime = Time.time + fLoopInterval;
                    if (bLoopIntervalHide)
                        SetSprite(-1);
                }
            }
        }
    }

    // 暂停后继续播放的话，是否要从第一帧开始播放
    public void RestartWhenPlay(bool bFlag)
    {
        bReStart = bFlag;
    }

    /// <summary>
    /// Switching direction without a restart mirrors nCurFrame so the next sprite stays the same:
    /// with 4 frames, nCurFrame 1 in reverse would show _PList[2]; it becomes 2, and forward play
    /// shows _PList[2] after a full frameSpeed.
    /// </summary>
    public void Play(bool isPlayOverHide = true, int playTimes = 1)
    {
        if (bReverse && !bReStart)
        {
            if (nCurFrame > -1)
            {
                nCurFrame = frameCount - nCurFrame - 1;
            }
            nextFrameTime = Time.time + frameSpeed;
        }
        bReverse = false;
        StartPlay(isPlayOverHide, playTimes);
    }

    public void PlayReverse(bool isPlayOverHide = true, int playTimes = 1)
    {
        if (!bReverse && !bReStart)
        {
            if (nCurFrame > -1)
            {
                nCurFrame = frameCount - nCurFrame - 1;
            }
            nextFrameTime = Time.time + frameSpeed;
        }
        bReverse = true;
        StartPlay(isPlayOverHide, playTimes);
    }

    /// <summary>
    /// Leaves blinking and alpha as they are. Without bReStart it keeps position and fStartTime, so
    /// the delay is not applied again.
    /// </summary>
    void StartPlay(bool isPlayOverHide, int playTimes)
    {
        if (bReStart)
        {
            nCurFrame = 0;
            // Frame 0 shows now, unless there is a delay, and the next tick goes on from frame 1.
            if (frameCount <= 0 || delay > 0.01f)
            {
                this.SetSprite(-1);
            }
            else
            {
                this.SetSprite(0);
                nextFrameTime = Time.time + frameSpeed;
                nCurFrame = 1;
            }

            fStartTime = Time.time;
        }

        gameObject.SetActive(true);
        bStop = false;
        bPlayOverHide = isPlayOverHide;
        _playTimes = playTimes;
    }

    // 继续播放
    public void Continue()
    {
        // Clears the stop flag only; the object is not reactivated and the play count is kept.
        bStop = false;
    }

    // 停止在某一帧
    public void Pause(int nFrame)
    {
        // nFrame is 1-based and clamped to frameCount: Pause(2) shows index 1 and leaves nCurFrame
        // there. A negative value hides, and 0 only stops.
        bStop = true;

        if (nFrame == 0)
            return;

        if (nFrame > frameCount)
            nFrame = frameCount;

        if (nFrame < 0)
            nCurFrame = -1;
        if (nFrame > 0)
            nCurFrame = (nFrame - 1);

        SetSprite(nCurFrame);
    }


    #region alpha / color

    bool bBlinking;
    int nBlinkCount;
    float fCurAlpha = 1;
    float fBlinkSpeed = -1;

    /// <summary>
    /// Renderer per frame index, fetched once by SetAlpha and reused.
    /// </summary>
    Dictionary<int, SpriteRenderer> dicSpriteRender = new Dictionary<int, SpriteRenderer>();
    Color tmpColor = Color.white;  

    void SetAlpha(int nFrame, Color col)
    {
        if (dicSpriteRender.ContainsKey(nFrame))
        {
            dicSpriteRender[nFrame].color = col;
        }
        else
        {
            // Indices outside the list are ignored.
            if (nFrame >= 0 && nFrame < frameCount)
            {
                dicSpriteRender[nFrame] = _PList[nFrame].GetComponent<SpriteRenderer>();
                dicSpriteRender[nFrame].color = col;
            }
        }
    }

    void UpdateBlink()
    {
        if (!bBlinking)
            return;

        fCurAlpha += (Time.deltaTime * fBlinkSpeed);
        if (fCurAlpha < 0)
        {
            tmpColor.a = 0;
            fCurAlpha = -fCurAlpha;
            fBlinkSpeed = -fBlinkSpeed;
            nBlinkCount--;
        }
        else if (fCurAlpha > 1)
        {
            tmpColor.a = 1;
            fCurAlpha = 2 - fCurAlpha;
            fBlinkSpeed = -fBlinkSpeed;
            nBlinkCount--;
        }
        else
        {
            tmpColor.a = fCurAlpha;
        }

        // Stops at 0, not below it, after setting the last bounce's 0 or 1. From full alpha at
        // negative speed, blinkCount 2 gives one fade out and one fade back in.
        if (nBlinkCount <= 0)
        {
            bBlinking = false;
        }
        // Every frame, shown or parked, gets the alpha, so a frame switched in mid-blink already
        // matches.
        for (int i = 0; i < frameCount; i++)
        {
            SetAlpha(i, tmpColor);
        }
    }

    /// <summary>
    /// Applies one step at once, so the frames take startAlpha moved by this tick's deltaTime
    /// immediately, even while stopped or before the delay.
    /// </summary>
    public void StartBlink(float startAlpha, float blinkSpeed, int blinkCount)
    {
        fCurAlpha = startAlpha;
        bBlinking = true;
        fBlinkSpeed = blinkSpeed;
        nBlinkCount = blinkCount;

        UpdateBlink();
    }
    #endregion
}
