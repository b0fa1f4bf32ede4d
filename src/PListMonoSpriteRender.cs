/*
 * Plays a frame animation whose sprites are named in an atlas as the sequence name followed by 0,
 * 1, 2 and so on. Each frame shows on its own GameObject, cloned from the shown one the first time
 * that frame is displayed and then cached. Update steps one frame per frameSpeed after an optional
 * delay, handling loops, loop intervals and a finite play count; hidden frames are moved far off
 * rather than deactivated. Sprite lists sit in a static pool shared by instances with the same
 * atlas and sequence name. usedPool records whether this instance holds a count there, which
 * ChangepListName or OnDestroy must release.
 */
using System.Collections.Generic;
using UnityEngine;
using SLua;
using UnityEngine.UI;
using UnityEngine.U2D;
using DG.Tweening;

[CustomLuaClass]
public class PListMonoSpriteRender : MonoBehaviour
{
    public SpriteAtlas atlas;    // 动画图集
    public string pListName = string.Empty;     // 序列帧所对应的图集
    public float frameSpeed = 0.2f;    // 每帧时间
    public bool bStartOnAwake = true;        // 是否启动时候播放
    public bool bLoop = true;                // 是否循环播放,如果循环播放的话，如何设置了播放次数也无效
    public bool bShowFirstWhenStop = true;    // 是否在停止的时候显示第一帧

    /// <summary>
    /// Reassigned by SetSprite to whichever frame object is on screen; the object set here becomes
    /// frame 0.
    /// </summary>
    public GameObject spriteRenderFirst;        // 第一帧对象，也是显示的对象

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

    [HideInInspector]
    float fStartTime;    //播放起始时间
    float nextFrameTime;

    /// <summary>
    /// Keyed by atlas name, "+", and sequence name, so instances playing the same sequence fill the
    /// list once and share it.
    /// </summary>
    static Dictionary<string, BetterList<Sprite>> _dicPool = new Dictionary<string, BetterList<Sprite>>();
    BetterList<Sprite> frameSprites;      //当前播放的帧集合

    Dictionary<int, GameObject> dicFrames = new Dictionary<int, GameObject>();//每一帧生成的对象

    int frameCount;    //程序中动态获得的帧总数

    /// <summary>
    /// Next logical frame Update shows: frameCount at the end of a pass, -1 after Pause with a
    /// negative frame.
    /// </summary>
    int nCurFrame = 0; //当前播放的帧数
    bool bStop = false;         //是否播放
    int _playTimes = 1;
    bool bReverse = false;         // 是否播放倒序

    bool bInit = false;  // 以为awake和start都是在同帧调用第，这里用来表示是否已经进行初始化（init）

    bool bReStart = true;  // 暂停后开始播放， 需不需要重新从第一帧播放，默认要重新播放

    Sprite tmpSprite;

    Vector3 farAwayPos = new Vector3(9999, 0, 0);   // 把对象移动到很远的地方，而不是隐藏
    Vector3 pos;

    /// <summary>
    /// Reuses the pooled list if it already has sprites; otherwise asks the atlas for name0 to
    /// name19 in order. A missing name0 is skipped, but any later miss ends the scan: with run0 to
    /// run2 present frameCount is 3, and with only run1 and run2 it is 2, with run1 at index 0.
    /// </summary>
    void SetListName(string name)
    {
        if (atlas == null)
            return;

        frameCount = 0;
        if (string.IsNullOrEmpty(name))
        {
            Debug.LogError("PListMonoSpriteRender: 未指定pListName!!!   gameObject = " + transform.name);
            return;
        }

        sKeyName = atlas.name + "+" + name;
        frameSprites = GetSpriteList(sKeyName);
        if (frameSprites.size > 0)
        {
            AddRefCount(sKeyName);
            usedPool = true;
            frameCount = frameSprites.size;
        }
        else
        {
            // 最多20张，解决死循环
            for (int i = 0; i < 20; i++)
            {
                string sGet = name + i;
                tmpSprite = atlas.GetSprite(sGet);
                if (tmpSprite != null)
                {
                    frameSprites.Add(tmpSprite);
                    frameCount++;
                }
                else if (i != 0)
                    break;
            }

            // 这是纪录使用池子
            AddRefCount(sKeyName);
            usedPool = true;
        }
    }

    /// <summary>
    /// Restarts at frame 0 on another sequence of the same atlas, releasing the old pool count
    /// first. Frame objects already cloned get their new sprite here, since SetSprite assigns one
    /// only when it creates an object. Play count becomes 1 and bPlayOverHide false; direction and
    /// active state are kept.
    /// </summary>
    public void ChangepListName(string name)
    {
        // 同一名字的时候什么也不申请，直接返回
        if (pListName.Equals(name))
            return;

        // 对象池内部管理
        if (usedPool)
            DelRefCount(sKeyName);
        // Cleared first so a load that fails on a missing atlas or name leaves nothing to release.
        usedPool = false;

        pListName = name;
        SetListName(name);

        bStop = false;
        fStartTime = Time.time;
        nCurFrame = 0;
        for (int i = 0; i < frameCount; i++)
        {
            if (dicFrames.ContainsKey(i))
                dicFrames[i].GetComponent<SpriteRenderer>().sprite = frameSprites[i];
        }

        _playTimes = 1;
        bPlayOverHide = false;
    }

    static BetterList<Sprite> GetSpriteList(string sName)
    {
        if (!_dicPool.ContainsKey(sName))
        {
            _dicPool.Add(sName, new BetterList<Sprite>());
        }
        return _dicPool[sName];
    }

    static Dictionary<string, int> _dicRefCount = new Dictionary<string, int>();

    static void AddRefCount(string sName)
    {
        if (!_dicRefCount.ContainsKey(sName))
        {
            _dicRefCount.Add(sName, 0);
        }
        _dicRefCount[sName] = _dicRefCount[sName] + 1;
    }

    /// <summary>
    /// Once the count reaches 0 the pooled list is cleared and removed, so the next user reloads it
    /// from the atlas. Counts never go below 0, and an unknown key goes straight to removal.
    /// </summary>
    public static void DelRefCount(string sName)
    {
        if (!_dicRefCount.ContainsKey(sName))
        {
            _dicRefCount.Add(sName, 0);
        }
        else
        {
            _dicRefCount[sName] = _dicRefCount[sName] - 1;
        }

        if (_dicRefCount[sName] <= 0)
        {
            _dicRefCount[sName] = 0;
            if (_dicPool.ContainsKey(sName))
            {
                _dicPool[sName].Clear();
                _dicPool.Remove(sName);
            }
        }
    }


    // 是否正在播放
    public bool isPlaying
    {
        get { return !bStop; }
    }

    // 设置当前播放的帧
    public int mKeyframe = -1;
    /// <summary>
    /// The keyframe test uses the logical index; reverse play then mirrors it, so with frameCount 5
    /// a request for 1 shows frame 3. -1 hides the animation.
    /// </summary>
    public void SetSprite(int nFrame)
    {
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

        nShowFrame = nFrame;
        if (nFrame == -1)
        {
            spriteRenderFirst.transform.localPosition = farAwayPos;            
            return;
        }
        else if (dicFrames.ContainsKey(nFrame))
        {                        
            if (spriteRenderFirst == dicFrames[nFrame])
            {                
                spriteRenderFirst.transform.localPosition = pos;

                tmpColor.a = fCurAlpha;
                UpdateCurFrameAlpha();
                return;
            }
            else
            {            
                spriteRenderFirst.transform.localPosition = farAwayPos;
                spriteRenderFirst = dicFrames[nFrame];
                spriteRenderFirst.transform.localPosition = pos;

                UpdateCurFrameAlpha();
                return;
            }
        }
        else
        {        
            spriteRenderFirst.transform.localPosition = farAwayPos;
            // First display of this frame: clones the shown object with its components, gives the
            // copy this frame's sprite, names it with a 1-based suffix (index 2 of run becomes
            // run3) and caches it.
            GameObject go = (GameObject)Object.Instantiate(spriteRenderFirst);
            go.transform.SetParent(spriteRenderFirst.transform.parent);
            go.transform.name = pListName + (nFrame + 1);
            go.transform.localPosition = pos;
            go.transform.localScale = spriteRenderFirst.transform.localScale;
            go.transform.localRotation = rotateZero;
            dicFrames.Add(nFrame, go);
            go.GetComponent<SpriteRenderer>().sprite = frameSprites[nFrame];
            spriteRenderFirst = go;

            UpdateCurFrameAlpha();
        }
    }

    static Quaternion rotateZero = Quaternion.identity;

    bool usedPool;
    string sKeyName;

    /// <summary>
    /// Guarded by bInit, so calls after Awake do nothing. A missing atlas or first-frame object
    /// logs and leaves no frames, and Update then returns at once.
    /// </summary>
    public void Init()
    {
        if (bInit)
            return;

        bInit = true;
        if (atlas == null)
        {
            Debug.LogError("PListMonoSpriteRender: 未指定图集atlas!!!   gameObject = " + transform.name);
            return;
        }
        if (spriteRenderFirst == null)
        {
            Debug.LogError("PListMonoSpriteRender: 未指定第一帧对象!!!   gameObject = " + transform.name);
            return;
        }

        // Frame 0 reuses the original object and keeps its own sprite until ChangepListName writes
        // frameSprites[0] into it.
        dicFrames.Add(0, spriteRenderFirst);
        pos = spriteRenderFirst.transform.localPosition;

        SetListName(pListName);

        bStop = !bStartOnAwake;
        fStartTime = Time.time;
    }

    void Awake()
    {
        Init();
    }

    //场景结束时卸载
    void OnDestroy()
    {
        if (usedPool)
        {
            DelRefCount(sKeyName);
        }
    }

    /// <summary>
    /// Steps at most one frame per call, once Time.time passes nextFrameTime. The tick that finds
    /// nCurFrame at frameCount ends the pass: without bLoop it spends one play, so playTimes 2 runs
    /// two passes; with bLoop it rewinds, first waiting fLoopInterval if that is non-zero.
    /// </summary>
    void Update()
    {
        if (frameSprites == null || frameSprites.size <= 0)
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

        UpdateBlink();

        if (Time.time <= nextFrameTime)
            return;

        if (nCurFrame < frameCount)
        {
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
                    // Update already returned unless Time.time is past nextFrameTime, so frame 0
                    // shows on the tick that ends the pass.
                    if (Time.time > nextFrameTime)
                    {
                        nextFrameTime = Time.time + frameSpeed;
                        SetSprite(nCurFrame);
                        nCurFrame = nCurFrame + 1;
                    }
                }
                else
                {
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
    /// Switching from reverse to forward without a restart mirrors nCurFrame so the next sprite
    /// stays the same: with frameCount 5, nCurFrame 1 in reverse would show frame 3; it becomes 3,
    /// and forward play shows frame 3. The next step then waits a full frameSpeed.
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
    /// With bReStart it rewinds and restarts the delay; without it, position and fStartTime are
    /// kept. Either way it reactivates the object, sets play count and hide flag, and cancels
    /// blinking by writing opaque white to every renderer SetAlpha has cached.
    /// </summary>
    void StartPlay(bool isPlayOverHide, int playTimes)
    {
        if (bReStart)
        {
            nCurFrame = 0;
            // With a delay longer than 0.01 s, nothing is shown until the delay passes. Otherwise
            // frame 0 shows now and the next tick goes on from frame 1.
            if (frameSprites.size <= 0 || delay > 0.01f)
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
        
        fCurAlpha = 1;
        bBlinking = false;
        if (dicSpriteRender.Count > 0)
        {
            tmpColor.a = 1;
            var iter = dicSpriteRender.GetEnumerator();
            while (iter.MoveNext())
            {
                iter.Current.Value.color = tmpColor;
            }
        }
    }

    // 继续播放
    public void Continue()
    {
        // Clears the stop flag only; it does not reactivate the object, reset the play count or
        // stop blinking.
        bStop = false;
    }

    // 停止在某一帧
    public void Pause(int nFrame)
    {
        // nFrame is 1-based and clamped to frameCount: 0 only stops and a negative value hides.
        // Pause(3) shows index 2 and leaves nCurFrame there, so Continue shows it again on its
        // next step.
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
    /// <summary>
    /// StartBlink does not reset this, so a blink starts from the last alpha, or from 1 after
    /// StartPlay.
    /// </summary>
    float fCurAlpha = 1;
    float fBlinkSpeed = -1;

    
    Dictionary<int, SpriteRenderer> dicSpriteRender = new Dictionary<int, SpriteRenderer>();
    Color tmpColor = Color.white;
    int nShowFrame;     // the frame on screen (its index in dicFrames)

    void UpdateCurFrameAlpha()
    {
        if (!bBlinking)
            return;

        tmpColor.a = fCurAlpha;
        SetAlpha(nShowFrame, tmpColor);
    }

    void SetAlpha(int nFrame, Color col)
    {
        if (dicSpriteRender.ContainsKey(nFrame))
        {
            dicSpriteRender[nFrame].color = col;
        }
        else
        {
            if (dicFrames.ContainsKey(nFrame))
            {
                dicSpriteRender[nFrame] = dicFrames[nFrame].GetComponent<SpriteRenderer>();
                dicSpriteRender[nFrame].color = col;
            }
        }
    }

    /// <summary>
    /// Blinking ends after blinkCount + 1 bounces, so from alpha 1 at negative speed, blinkCount 1
    /// fades out and back in. It takes effect on the next Update after the delay.
    /// </summary>
    public void StartBlink(float blinkSpeed, int blinkCount)
    {
        bBlinking = true;
        fBlinkSpeed = blinkSpeed;
        nBlinkCount = blinkCount;
    }

    void UpdateBlink()
    {
        if (!bBlinking)
            return;

        // Overshoot is reflected: from 0.1 at speed -2 with a 0.1 s tick the alpha reaches -0.1,
        // is set to 0, and goes on from 0.1 upward.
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

        // The last bounce still sets its 0 or 1.
        if (nBlinkCount < 0)
        {
            bBlinking = false;
        }
        SetAlpha(nShowFrame, tmpColor);
    }

    #endregion
}
