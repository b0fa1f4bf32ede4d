/*
 * Removes any uGUI Button from its object and handles pointer input itself, routing clicks, double
 * clicks, presses, releases, long presses and submit to delegates. Press and release also drive an
 * optional highlight through HighLightMono and a shrink-then-bounce scale, with a single coroutine
 * slot for scaling. While a long-press handler is set, hold time accumulates in Update and the
 * release decides between onLongPressed and onPress. After a scaled release that barely moved, a
 * click is replayed at frame end if none arrived.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using LuaInterface;
using UnityEngine.EventSystems;
using SLua;

[CustomLuaClass]
public class ButtonEventListener : MonoBehaviour,IPointerDownHandler,IPointerUpHandler,IPointerClickHandler,ISubmitHandler
{
    /// <summary>
    /// Every callback receives the source object plus this listener's iParam and sParam, so one
    /// handler can serve many buttons.
    /// </summary>
    public delegate void VoidDelegate(GameObject go,int iParam,string sParam);
    //无抖动
    public VoidDelegate onClick;
    //双击
    public VoidDelegate onDoubleClick;
    //按下
    public VoidDelegate onPress;
    //松开
    public VoidDelegate onUp;
    public VoidDelegate onSubmit;
    public VoidDelegate onLongPressed;

    /// <summary>
    /// Seconds of scaled time a press must last to count as a long press; compared only on release.
    /// </summary>
    private float longPressTime = .5f;

    /// <summary>
    /// Unscaled time of the last click, read for the 0.3 second double-click window; reset to zero
    /// after a double click.
    /// </summary>
    private float lastRealTime = 0;    //记录上次点击时间

    /// <summary>
    /// longLastTime grows in Update while longBegin is true; longBegin is set on a left press with
    /// a long-press handler and cleared on the left release.
    /// </summary>
    float longLastTime = 0;
    bool longBegin = false;
    bool bPressed = false;

    public int iParam;
    public string sParam;

    public Vector3 clickPosition;
    public bool bGetPos = false;

    /// <summary>
    /// Cleared on press and set by OnPointerClick, so needClick can tell whether the event system
    /// already delivered a click.
    /// </summary>
    private bool bRunClickFunc;

    //从小到大到原样
    public float scaleDelta = 0.85f;    //比率
    public float scaleDeltaTime = 0.06f;

    public float hightLightValue = 1.3f;

    Vector3 originalScale;

    public enum ButtonTransition
    {
        None = 0,
        HighLightTint = 1,
        ScaleTint = 2,
        Both = ScaleTint | HighLightTint,
    }

    public ButtonTransition actionType = ButtonTransition.None;

    Coroutine scale_coroutine;

    void Start()
    {
        originalScale = this.transform.localScale;
    }

    /// <summary>
    /// Always returns a listener, adding one if it is missing; any Button is removed with Destroy,
    /// which Unity carries out at the end of the frame.
    /// </summary>
    public static ButtonEventListener Get(GameObject go)
    {
        ButtonEventListener listener = go.GetComponent<ButtonEventListener>();
        Button button = go.GetComponent<Button>();

        //只能有ButtonEventListener,Button不能要，会反射调用2次方法
        if (button != null)
        {
            UnityEngine.Object.Destroy(go.GetComponent<Button>());
        }

        if (null == listener)
            listener = go.AddComponent<ButtonEventListener>();
        return listener;
    }


    /// <summary>
    /// DestroyImmediate removes the listener at once, so a Get in the same frame adds a fresh one;
    /// onClick, onPress and onLongPressed are cleared first.
    /// </summary>
    public static void Remove(GameObject go)
    {
        ButtonEventListener listener = go.GetComponent<ButtonEventListener>();
        if (listener == null)
            return;

        listener.onClick = null;
        listener.onPress = null;
        listener.onLongPressed = null;

        UnityEngine.Object.DestroyImmediate(listener);

        listener = null;
    }

    /// <summary>
    /// An unknown event name binds nothing, yet iParam and sParam are still overwritten and are
    /// shared by every callback; binding onClick with 1 and then onUp with 2 makes onClick receive
    /// 2.
    /// </summary>
    public static void Bind(GameObject go, String sType,VoidDelegate func,int iParam,String sParam)
    {
        ButtonEventListener listener = Get(go);
        if (listener == null)
        {
            Debug.LogError(go.name+" 上还有Button");
            return;
        }
        switch (sType)
        {
            case "onClick": listener.onClick = func; break;
            case "onDoubleClick": listener.onDoubleClick = func; break;
            case "onPress": listener.onPress = func; break;
            case "onUp": listener.onUp = func; break;
            case "longPress": listener.onLongPressed = func; break;
        }

        listener.iParam = iParam;
        listener.sParam = sParam;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        bRunClickFunc = true;
        if(bGetPos)
        {
            clickPosition = Scene.StartUpScene._uiCamera.ScreenToWorldPoint(new Vector3(eventData.position.x, eventData.position.y,0));
        }
        // A second left click within 0.3 unscaled seconds becomes a double click only when
        // onDoubleClick is set; otherwise every click calls onClick.
        if (onDoubleClick != null && eventData.button == PointerEventData.InputButton.Left && Time.realtimeSinceStartup - lastRealTime <= .3)
        {
            lastRealTime = 0;
            onDoubleClick(this.gameObject,iParam,sParam);
            return;
        }
        else if(onClick != null && eventData.button == PointerEventData.InputButton.Left)
        {
            if(this.gameObject.tag == "noClickSound")
            {

            }
            else
            {
                UtilTools.PlaySoundEffect("Sounds/audio/ClickSound");
            }
            onClick(this.gameObject,iParam,sParam);
        }

        // Recorded for any button and even with no onClick, so a right click followed quickly by a
        // left click counts as a double click.
        lastRealTime = Time.realtimeSinceStartup;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        bRunClickFunc = false;
        bPressed = true;
        DoPressAction();
        // With a long-press handler set, onPress moves to release and fires only for holds shorter
        // than longPressTime.
        if (onLongPressed == null)
        {
            if (onPress != null && eventData.button == PointerEventData.InputButton.Left)
            {
                onPress(this.gameObject, iParam, sParam);
            }
        }
        else
        {
            if (onLongPressed != null && eventData.button == PointerEventData.InputButton.Left && !longBegin)
            {
                // The !longBegin test stops a press that arrives while one is already held from
                // restarting the timer.
                longBegin = true;
                longLastTime = 0;
            }
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        DoUpAction();
        if (onUp != null && eventData.button == PointerEventData.InputButton.Left)
        {
            onUp(this.gameObject, iParam, sParam);
        }

        // With longPressTime at 0.5, a 0.7 s hold gives onLongPressed and a 0.3 s hold gives
        // onPress, if one is set.
        if (onLongPressed != null && eventData.button == PointerEventData.InputButton.Left && longBegin)
        {
            longBegin = false;
            if (longLastTime >= longPressTime)
            {
                onLongPressed(this.gameObject, iParam, sParam);
            }
            else if (onPress != null)
            {
                onPress(this.gameObject, iParam, sParam);
            }
        }
        // A fallback click is queued only with a scale transition and a release within 10 screen
        // units of the press point.
        if(onClick != null)
        {
            if (actionType == ButtonTransition.Both || actionType == ButtonTransition.ScaleTint)
            {
                if (Vector2.Distance(eventData.pressPosition, eventData.position) <= 10)
                {
                    StartCoroutine(needClick(eventData));
                }
            }
        }
    }

    IEnumerator needClick(PointerEventData eventData)
    {
        // Waiting until frame end lets the event system's own OnPointerClick for this release run
        // first; bRunClickFunc then prevents a second call.
        yield return new WaitForEndOfFrame();
        if (this.gameObject != null && !bRunClickFunc)
        {
            OnPointerClick(eventData);
        }
        
    }

    public void OnSubmit(BaseEventData eventData)
    {
        if (onSubmit != null)
        {
            onSubmit(this.gameObject, iParam, sParam);
        }
    }

    //程序方法触发按钮
    public void TriggerButton()
    {
        if (onClick != null)
        {
            onClick(this.gameObject, iParam, sParam);
        }
    }
    /// <summary>
    /// A null or empty sp falls back to the stored sParam, but ip always replaces iParam for this
    /// call.
    /// </summary>
    public void TriggerButton(int ip,string sp)
    {
        String tSParam = (!String.IsNullOrEmpty(sp)) ? sp : sParam;
        if (onClick != null)
        {
            onClick(this.gameObject, ip, tSParam);
        }
    }

    /// <summary>
    /// None does nothing; the scale shrinks from originalScale to originalScale * scaleDelta, for
    /// example from 1 to 0.85, over scaleDeltaTime.
    /// </summary>
    void DoPressAction()
    {
        switch (actionType)
        {
            case ButtonTransition.HighLightTint:
                HighLightMono.Set(this.gameObject, hightLightValue, true);
                break;
            case ButtonTransition.ScaleTint:
                Scale(originalScale, originalScale * scaleDelta, scaleDeltaTime);
                break;
            case ButtonTransition.Both:
                HighLightMono.Set(this.gameObject, hightLightValue, true);
                Scale(originalScale, originalScale * scaleDelta, scaleDeltaTime);
                break;
        }
    }

    void DoUpAction()
    {
        // One scale animation at a time: the press's shrink stops here, and the release's bounce at the next press.
        if (scale_coroutine != null) StopCoroutine(scale_coroutine);
        switch (actionType)
        {
            case ButtonTransition.HighLightTint:
                HighLightMono.Reverse(this.gameObject, true);
                break;
            case ButtonTransition.ScaleTint:
                scale_coroutine = StartCoroutine(ScaleAnimation(scaleDeltaTime,scaleDeltaTime));
                break;
            case ButtonTransition.Both:
                scale_coroutine = StartCoroutine(ScaleAnimation(scaleDeltaTime, scaleDeltaTime));
                HighLightMono.Reverse(this.gameObject, true);
                break;
        }
    }

    /// <summary>
    /// Uses scaled Time.deltaTime, so a slowed or paused time scale stretches the hold needed for a
    /// long press.
    /// </summary>
    void Update()
    {
        if (onLongPressed != null)
        {
            if (longBegin)
            {
                longLastTime += Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// Snaps to start_scale before animating, so a press during the release bounce starts its
    /// shrink from the original scale.
    /// </summary>
    void Scale(Vector3 start_scale,Vector3 to_scale, float time)
    {
        if (scale_coroutine != null) StopCoroutine(scale_coroutine);
        this.transform.localScale = start_scale;
        scale_coroutine = StartCoroutine(ScaleTo(to_scale, time));
    }

    /// <summary>
    /// Each frame lerps from the current scale with t = timer / time, which eases the motion; the
    /// final pass has t above 1, Lerp clamps it, and the scale lands exactly on to_scale.
    /// </summary>
    IEnumerator ScaleTo(Vector3 to_scale, float time)
    {
        float timer = 0f;
        Vector3 start_scale = this.transform.localScale;
        while (timer <= time)
        {
            timer += Time.deltaTime;
            float t = timer / time;
            var scale = Vector3.Lerp(this.transform.localScale, to_scale, t);
            this.transform.localScale = scale;
            yield return null;
        }
    }

    /// <summary>
    /// Release runs three phases: over scaleDeltaTimeAB an overshoot to original + 0.15 per axis,
    /// then over scaleDeltaTimeBC to the original scaled by the average of scaleDelta and 1, then
    /// over scaleDeltaTimeBC back. Original 1 and scaleDelta 0.85 give 1.15, then 0.925, then 1;
    /// original 2 gives 2.15, then 1.85, then 2.
    /// </summary>
    IEnumerator ScaleAnimation(float scaleDeltaTimeAB,float scaleDeltaTimeBC)
    {
        Vector3 to_scale = originalScale + new Vector3(0.15f, 0.15f, 0.15f);
        float timer = 0f;
        Vector3 start_scale = originalScale * scaleDelta;
        while (timer <= scaleDeltaTimeAB)
        {
            timer += Time.deltaTime;
            float t = timer / scaleDeltaTimeAB;
            var scale = Vector3.Lerp(this.transform.localScale, to_scale, t);
            this.transform.localScale = scale;
            yield return null;
        }

        float tmpScale = (scaleDelta + 1) / 2;
        // Halfway between the pressed and the original scale, as a ratio: an original of 2 gives
        // 2 * (0.85 + 1) / 2 = 1.85.
        to_scale = originalScale * tmpScale;
        timer = 0f;
        start_scale = originalScale + new Vector3(0.15f, 0.15f, 0.15f);
        while (timer <= scaleDeltaTimeBC)
        {
            timer += Time.deltaTime;
            float t = timer / scaleDeltaTimeBC;
            var scale = Vector3.Lerp(this.transform.localScale, to_scale, t);
            this.transform.localScale = scale;
            yield return null;
        }

        to_scale = originalScale;
        timer = 0f;
        start_scale = new Vector3(scaleDelta, scaleDelta, scaleDelta);
        while (timer <= scaleDeltaTimeBC)
        {
            timer += Time.deltaTime;
            float t = timer / scaleDeltaTimeBC;
            var scale = Vector3.Lerp(this.transform.localScale, to_scale, t);
            this.transform.localScale = scale;
            yield return null;
        }
    }
}
