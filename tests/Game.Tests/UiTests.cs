/*
 * Drives UI components with pointer, key, axis, tilt and frame-step input from the shared UiTest
 * base, and checks what changes on objects each test builds itself. Many tests build a small
 * hierarchy under the test canvas and attach the component under test. They step one Frame so it
 * can set itself up, then feed input and advance time with Host.Step or Host.Run before asserting
 * on positions, scales, alphas, activity or recorded callbacks. Callback tests record each call as
 * a string in a list, so one equality assertion checks both the order and the arguments.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test gets a fresh image named Button at (100, 100) on the canvas. Clicks at (100, 100) hit
/// it and clicks at (300, 300) miss it.
/// </summary>
public class ButtonEventListenerTests : UiTest
{
    readonly GameObject button;
    /// <summary>
    /// Recorded callback invocations in arrival order, each in the form kind:object:int:string
    /// built by Record.
    /// </summary>
    readonly List<string> calls = new List<string>();

    public ButtonEventListenerTests() { button = Image(canvas.transform, "Button", 100, 100); }

    /// <summary>
    /// Builds a listener delegate that tags each call with its kind. For example, Record("click")
    /// fired on Button with 7 and "seven" adds "click:Button:7:seven".
    /// </summary>
    ButtonEventListener.VoidDelegate Record(string what) { return (go, i, s) => calls.Add(what + ":" + go.name + ":" + i + ":" + s); }

    [Fact]
    public void ClickReachesOnClickWithItsParamsAndPlaysTheClickSound()
    {
        // Bind attaches the delegate by event name. The int and string given here come back
        // unchanged as the delegate's second and third arguments.
        ButtonEventListener.Bind(button, "onClick", Record("click"), 7, "seven");
        Click(100, 100);
        Assert.Equal(new[] { "click:Button:7:seven" }, calls);
        // A click also leaves an object named SoundEffect whose AudioSource holds the clip named
        // ClickSound.
        Assert.Equal("ClickSound", GameObject.Find("SoundEffect").GetComponent<AudioSource>().clip.name);

        // This click misses the button, so the count stays at one.
        Click(300, 300);
        Assert.Single(calls);
    }

    [Fact]
    public void NoClickSoundTagKeepsItSilent()
    {
        // The tag is set before binding; the click still reaches the callback but no sound object
        // is created.
        button.tag = "noClickSound";
        ButtonEventListener.Bind(button, "onClick", Record("click"), 0, "");
        Click(100, 100);
        Assert.Single(calls);
        Assert.Null(GameObject.Find("SoundEffect"));
    }

    [Fact]
    public void LongHoldReachesOnLongPressedAndShortHoldOnPress()
    {
        ButtonEventListener.Bind(button, "onPress", Record("press"), 1, "a");
        ButtonEventListener.Bind(button, "longPress", Record("long"), 1, "a");
        Mouse(100, 100, true);
        // Neither callback fires while the button is held. On release, a 0.6 s hold goes to
        // longPress and a 0.2 s hold goes to onPress, so the long-press threshold lies between
        // these two lengths.
        Host.Run(0.6f, Frame);
        Assert.Empty(calls);
        Mouse(100, 100, false);
        Assert.Equal(new[] { "long:Button:1:a" }, calls);

        calls.Clear();
        Mouse(100, 100, true);
        Host.Run(0.2f, Frame);
        Mouse(100, 100, false);
        Assert.Equal(new[] { "press:Button:1:a" }, calls);
    }

    [Fact]
    public void SecondQuickClickIsADoubleClickAndAThirdASingleAgain()
    {
        ButtonEventListener.Bind(button, "onClick", Record("click"), 0, "");
        ButtonEventListener.Bind(button, "onDoubleClick", Record("double"), 0, "");
        Host.Run(1f, Frame);
        Click(100, 100);
        Click(100, 100);
        Click(100, 100);
        // The second click within the window becomes a double click. The third click starts a new
        // sequence and counts as a single again.
        Assert.Equal(new[] { "click:Button:0:", "double:Button:0:", "click:Button:0:" }, calls);
        Host.Run(0.5f, Frame);
        // After 0.5 s of frames, a further click is a single click as well.
        Click(100, 100);
        Assert.Equal("click:Button:0:", calls[3]);
    }

    [Fact]
    public void ScaleFeedbackShrinksOnPressBouncesByRatioAndSettles()
    {
        // Starting at scale 2 shows that the feedback is relative to the current scale. The
        // pressed scale is 1.7 (0.85 of 2), the bounce peaks at 2.15, dips to about 1.85 and
        // settles back at 2.
        button.transform.localScale = Vector3.one * 2f;
        ButtonEventListener listener = ButtonEventListener.Get(button);
        // Here the transition and onClick are set on the component directly, not through Bind.
        listener.actionType = ButtonEventListener.ButtonTransition.ScaleTint;
        listener.onClick = (go, i, s) => calls.Add("click");
        Host.Step(Frame);
        Mouse(100, 100, true);
        Host.Run(0.1f, Frame);
        Assert.Equal(1.7f, button.transform.localScale.x, 2);
        Mouse(100, 100, false);
        float max = 0f, min = 10f;
        for (int i = 0; i < 15; i++)
        {
            Host.Step(Frame);
            max = Mathf.Max(max, button.transform.localScale.x);
            // The minimum is only tracked once the peak has passed 2.1. This way the dip after the
            // bounce is measured, not the 1.7 press shrink.
            if (max > 2.1f) min = Mathf.Min(min, button.transform.localScale.x);
        }
        Assert.Equal(2.15f, max, 2);
        Assert.Equal(1.85f, min, 1);
        Assert.Equal(2f, button.transform.localScale.x, 2);
        // The scale feedback doesn't suppress the click, which still fires exactly once.
        Assert.Single(calls);
    }

    [Fact]
    public void GetReplacesAButtonAndRemoveDropsTheListener()
    {
        // A Button component present before binding is gone one frame later, and clicks still
        // reach the listener.
        button.AddComponent<Button>();
        ButtonEventListener.Bind(button, "onClick", Record("click"), 0, "");
        Host.Step(Frame);
        Assert.Null(button.GetComponent<Button>());
        Click(100, 100);
        Assert.Single(calls);

        // After Remove the same click is no longer recorded.
        ButtonEventListener.Remove(button);
        Click(100, 100);
        Assert.Single(calls);
    }
}

/// <summary>
/// Checks drag-and-drop through DragEvent and grab-offset dragging through DragListener.
/// </summary>
public class DragTests : UiTest
{
    [Fact]
    public void DragEventReportsBeginDragEndWithTheDropTarget()
    {
        // Item at (100, 100) sits in List, Slot at (400, 100) sits in Slots, and Cell is an
        // inactive CanvasGroup object that DragEvent shows as the drag preview.
        GameObject list = new GameObject("List", typeof(RectTransform));
        list.transform.SetParent(canvas.transform, false);
        GameObject item = Image(list.transform, "Item", 100, 100);
        GameObject slots = new GameObject("Slots", typeof(RectTransform));
        slots.transform.SetParent(canvas.transform, false);
        Image(slots.transform, "Slot", 400, 100);
        GameObject cell = new GameObject("Cell", typeof(RectTransform), typeof(CanvasGroup));
        cell.transform.SetParent(canvas.transform, false);
        cell.SetActive(false);

        DragEvent drag = item.AddComponent<DragEvent>();
        drag.cellShow = cell;
        List<string> calls = new List<string>();
        drag.onBeginDrag = go => calls.Add("begin " + go.name);
        drag.onDrag = go => calls.Add("drag " + go.name);
        drag.onEndDrag = (from, to) => calls.Add("end " + from.name + " " + to.name);
        Host.Step(Frame);

        Mouse(110, 90, true);
        // By (121, 90) the drag has begun: the preview is active at half alpha.
        Mouse(121, 90, true);
        Assert.True(cell.activeSelf);
        Assert.Equal(0.5f, cell.GetComponent<CanvasGroup>().alpha);
        Mouse(200, 90, true);
        // The preview keeps the grab offset measured at (121, 90) against the item at (100, 100).
        // That gives (200 - 21, 90 + 10) = (179, 100).
        Assert.Equal(new Vector3(179, 100, 0), cell.transform.position);
        Mouse(410, 90, true);
        Mouse(410, 90, false);
        Assert.False(cell.activeSelf);
        // Three moves give three drag calls. The end callback reports Slots, the parent of the
        // Slot image under the pointer, as the target.
        Assert.Equal(new[] { "begin Item", "drag Item", "drag Item", "drag Item", "end Item Slots" }, calls);
    }

    [Fact]
    public void ADropOnEmptyScreenOrARootEndsTheDragWithNoTarget()
    {
        GameObject item = Image(canvas.transform, "Item", 100, 100);
        // Root has an Image but no parent in the canvas.
        GameObject root = new GameObject("Root", typeof(UnityEngine.UI.Image));
        ((RectTransform)root.transform).anchoredPosition = new Vector2(400, 400);
        ((RectTransform)root.transform).sizeDelta = new Vector2(100, 100);
        GameObject cell = new GameObject("Cell", typeof(RectTransform), typeof(CanvasGroup));
        DragEvent drag = item.AddComponent<DragEvent>();
        drag.cellShow = cell;
        List<GameObject> targets = new List<GameObject>();
        drag.onEndDrag = (from, to) => targets.Add(to);
        Host.Step(Frame);
        // One drop lands on empty screen at (500, 500) and one lands on Root at (400, 400). Both
        // hide the preview.
        foreach (Vector2 drop in new[] { new Vector2(500, 500), new Vector2(400, 400) })
        {
            Mouse(100, 100, true);
            Mouse(130, 100, true);
            Mouse(drop.x, drop.y, false);
            Assert.False(cell.activeSelf);
        }
        // Both drops end with a null target.
        Assert.Equal(new GameObject[] { null, null }, targets);
    }

    [Fact]
    public void DragListenerKeepsTheGrabOffset()
    {
        GameObject item = Image(canvas.transform, "Item", 100, 50);
        item.AddComponent<DragListener>();
        Host.Step(Frame);
        Mouse(120, 40, true);
        for (int i = 1; i <= 4; i++) Mouse(120 + 20 * i, 40 - 10 * i, true);
        Mouse(200, 0, false);
        // The press at (120, 40) on the item at (100, 50) gives a grab offset of (20, -10). The
        // release point (200, 0) therefore leaves the item at (180, 10), not at the pointer.
        Assert.Equal(new Vector2(180, 10), ((RectTransform)item.transform).anchoredPosition);
    }

    [Fact]
    public void DragListenerIgnoresAPressThatBeganOverAChild()
    {
        GameObject item = Image(canvas.transform, "Item", 100, 50);
        // Badge is a child of the item, and the press at (130, 80) lands on it.
        Image(item.transform, "Badge", 30, 30, 30);
        item.AddComponent<DragListener>();
        Host.Step(Frame);
        Mouse(130, 80, true);
        for (int i = 1; i <= 3; i++) Mouse(130 + 20 * i, 80, true);
        Mouse(190, 80, false);
        // The item keeps its start position because the press began over the child.
        Assert.Equal(new Vector2(100, 50), ((RectTransform)item.transform).anchoredPosition);
    }
}

/// <summary>
/// Checks alpha and position tweens over simulated time, including delay, curve easing and the
/// finish callback.
/// </summary>
public class TweenBehaviourTests : UiTest
{
    [Fact]
    public void ITweenAlphaFadesImagesAndTextsThenCallsOnFinished()
    {
        GameObject panel = Image(canvas.transform, "Panel", 0, 0);
        GameObject label = new GameObject("Label", typeof(Text));
        label.transform.SetParent(panel.transform, false);
        // The label starts at alpha 0.2. At the midpoint it is only checked to lie within 0.5 to
        // 0.7, while the image is checked at exactly 0.5.
        label.GetComponent<Text>().color = new Color(1, 1, 1, 0.2f);
        ITweenAlpha fade = panel.AddComponent<ITweenAlpha>();
        fade.from = 0f;
        fade.to = 1f;
        fade.duration = 1f;
        int finished = 0;
        fade.onFinished = go => finished++;
        fade.PlayForward();
        Host.Run(0.5f, 0.05f);
        Assert.Equal(0.5f, panel.GetComponent<Image>().color.a, 2);
        Assert.InRange(label.GetComponent<Text>().color.a, 0.5f, 0.7f);
        Assert.Equal(0, finished);
        Host.Run(0.6f, 0.05f);
        // After 1.1 s in total both alphas are exactly 1 and onFinished has run once.
        Assert.Equal(1f, panel.GetComponent<Image>().color.a);
        Assert.Equal(1f, label.GetComponent<Text>().color.a);
        Assert.Equal(1, finished);
    }

    [Fact]
    public void ITweenPositionWaitsItsDelayThenMovesFromTo()
    {
        GameObject go = new GameObject("Mover");
        ITweenPosition move = go.AddComponent<ITweenPosition>();
        move.from = new Vector3(0, 0, 0);
        move.to = new Vector3(100, 0, 0);
        move.duration = 1f;
        // With a 0.5 s delay and 1 s duration, x is 0 at 0.4 s, 50 at 1.0 s (halfway through the
        // move) and 100 by 1.6 s.
        move.delay = 0.5f;
        int finished = 0;
        move.onFinished = g => finished++;
        move.PlayForward();
        Host.Run(0.4f, 0.05f);
        Assert.Equal(0f, go.transform.localPosition.x);
        Host.Run(0.6f, 0.05f);
        Assert.Equal(50f, go.transform.localPosition.x, 0);
        Host.Run(0.6f, 0.05f);
        Assert.Equal(100f, go.transform.localPosition.x);
        Assert.Equal(1, finished);
    }

    [Fact]
    public void ITweenPositionCurveEasesByTheCurve()
    {
        GameObject go = new GameObject("Mover");
        ITweenPosition move = go.AddComponent<ITweenPosition>();
        move.to = new Vector3(0, 100, 0);
        // The curve stays at 0 for the first half and then rises to 1, so y is still 0 at 0.25 s.
        move.curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 0), new Keyframe(1, 1));
        int finished = 0;
        move.onFinished = g => finished++;
        // Only to and curve are set before PlayDefinedCurve; the move is complete by 1.05 s.
        move.PlayDefinedCurve();
        Host.Run(0.25f, 0.05f);
        Assert.Equal(0f, go.transform.localPosition.y, 3);
        Host.Run(0.8f, 0.05f);
        Assert.Equal(100f, go.transform.localPosition.y);
        Assert.Equal(1, finished);
    }
}

/// <summary>
/// Checks the eight-way outline mesh and the timed show, hide and destroy behaviours.
/// </summary>
public class EffectBehaviourTests : UiTest
{
    [Fact]
    public void Outline8OnATextDrawsEightOffsetCopiesUnderItWhenTheTextChanges()
    {
        GameObject label = new GameObject("Label", typeof(Text));
        // The label is inactive while Outline8 is added and given (2, 3). After activation the
        // distance becomes (4, 1), and the mesh built after the text changes uses (4, 1).
        label.SetActive(false);
        Outline8 outline = label.AddComponent<Outline8>();
        outline.effectColor = new Color(1, 0, 0, 1);
        outline.effectDistance = new Vector2(2, 3);
        ((RectTransform)label.transform).sizeDelta = new Vector2(10, 10);
        label.SetActive(true);
        outline.effectDistance = new Vector2(4, 1);
        label.GetComponent<Text>().text = "hello";

        UIVertex[] verts = Host.Mesh(label.GetComponent<Text>());
        // 54 vertices are nine blocks of six: eight outline copies, then the text itself.
        Assert.Equal(54, verts.Length);
        Vector2[] offsets = { new Vector2(4, 1), new Vector2(4, 0), new Vector2(4, -1), new Vector2(0, -1), new Vector2(-4, 1), new Vector2(0, 1), new Vector2(-4, -1), new Vector2(-4, 0), Vector2.zero };
        for (int block = 0; block < 9; block++)
        {
            // Each block's first vertex is the (-5, -5) corner of the 10 by 10 rect plus that
            // block's offset. Block 0 is (4 - 5, 1 - 5) = (-1, -4).
            Assert.Equal(new Vector3(offsets[block].x - 5, offsets[block].y - 5, 0), verts[block * 6].position);
            // The copies take the red effect colour (green 0), while the text keeps green 255.
            Assert.Equal(block < 8 ? 0 : 255, (int)verts[block * 6].color.g);
        }
    }

    [Fact]
    public void AutoHideOrDestroyEffectActsWhenItsParticlesStop()
    {
        // Each effect is a root object with a one-second particle system child.
        GameObject MakeEffect()
        {
            GameObject fx = new GameObject("Effect");
            GameObject sparks = new GameObject("Sparks", typeof(ParticleSystem));
            sparks.GetComponent<ParticleSystem>().duration = 1f;
            sparks.transform.SetParent(fx.transform);
            fx.AddComponent<AutoHideOrDestroyEffect>();
            return fx;
        }
        GameObject destroyed = MakeEffect(), hidden = MakeEffect(), kept = MakeEffect();
        int events = 0;
        destroyed.GetComponent<AutoHideOrDestroyEffect>().onDestroyEvent += () => events++;
        Host.Step(Frame);
        // As the asserts show, argument 1 destroys the effect, 2 hides it and 3 leaves it active.
        destroyed.GetComponent<AutoHideOrDestroyEffect>().StartPlay(1);
        hidden.GetComponent<AutoHideOrDestroyEffect>().StartPlay(2);
        kept.GetComponent<AutoHideOrDestroyEffect>().StartPlay(3);
        Host.Run(0.8f, Frame);
        // At 0.8 s all three are still present and active; by 1.2 s the particles have stopped and
        // each has acted.
        Assert.True(destroyed != null && hidden.activeSelf);
        Host.Run(0.4f, Frame);
        Assert.True(destroyed == null);
        // onDestroyEvent has run exactly once for the destroyed effect.
        Assert.Equal(1, events);
        Assert.False(hidden.activeSelf);
        Assert.True(kept.activeSelf);
    }

    [Fact]
    public void DelayToShowChildrenAndHideDelayActAfterTheirTimes()
    {
        GameObject parent = new GameObject("Parent");
        parent.SetActive(false);
        GameObject child = new GameObject("Child");
        child.transform.SetParent(parent.transform);
        // The parent is inactive while the component is added. Its child is hidden as soon as the
        // parent is activated and shown between 0.4 s and 0.6 s.
        parent.AddComponent<DelayToShowChildren>().delayTime = 0.5f;
        parent.SetActive(true);
        Assert.False(child.activeSelf);
        Host.Run(0.4f, 0.1f);
        Assert.False(child.activeSelf);
        Host.Run(0.2f, 0.1f);
        Assert.True(child.activeSelf);

        HideDelay hide = child.AddComponent<HideDelay>();
        // HideDelay deactivates its own object between 0.4 s and 0.6 s after a 0.5 s delay.
        hide.SetDelayTime(0.5f);
        Host.Run(0.4f, 0.1f);
        Assert.True(child.activeSelf);
        Host.Run(0.2f, 0.1f);
        Assert.False(child.activeSelf);
    }
}

public class FollowingBehaviourTests : UiTest
{
    [Fact]
    public void FollowMonoCopiesWorldOrLocalPosition()
    {
        GameObject parent = new GameObject("Parent");
        parent.transform.position = new Vector3(10, 0, 0);
        GameObject target = new GameObject("Target");
        target.transform.SetParent(parent.transform, false);
        target.transform.localPosition = new Vector3(1, 2, 3);
        FollowMono follow = new GameObject("Follower").AddComponent<FollowMono>();
        follow.tfTarget = target.transform;
        Host.Step(Frame);
        // World following takes the parent's 10 plus the local 1 on x.
        Assert.Equal(new Vector3(11, 2, 3), follow.transform.position);
        // With bLocal set, the target's local position (1, 2, 3) is copied instead.
        follow.bLocal = true;
        Host.Step(Frame);
        Assert.Equal(new Vector3(1, 2, 3), follow.transform.position);
    }

    [Fact]
    public void BaseActionMoveToPlacesTheObjectOnTheTarget()
    {
        GameObject target = new GameObject("Target");
        target.transform.position = new Vector3(5, 6, 0);
        BaseActionMono mover = new GameObject("Mover").AddComponent<BaseActionMono>();
        mover.transform.position = new Vector3(1, 2, 0);
        // The mover's 90 degree turn doesn't offset where it lands.
        mover.transform.localEulerAngles = new Vector3(0, 0, 90);
        mover.MoveTo(target.transform);
        Assert.Equal(new Vector3(5, 6, 0), mover.transform.position);
    }

    [Fact]
    public void BillboardTurnsUprightTowardsTheCamera()
    {
        Camera cam = new GameObject("Cam", typeof(Camera)).GetComponent<Camera>();
        cam.transform.position = new Vector3(1, 2, -10);
        Billboard board = new GameObject("Board").AddComponent<Billboard>();
        board.transform.position = new Vector3(0, 0, 5);
        board._targetCamera = cam;
        Host.Step(Frame);
        Vector3 f = board.transform.forward;
        // The camera lies at (1, 2, -15) from the board. With the height dropped, the board faces
        // along (1, 0, -15), so it stays upright.
        Assert.Equal(new Vector3(1, 0, -15).normalized.x, f.x, 3);
        Assert.Equal(0f, f.y, 3);
        Assert.Equal(new Vector3(1, 0, -15).normalized.z, f.z, 3);
    }

    [Fact]
    public void TestDistancePlacesTargetAlongZ()
    {
        TestDistance td = new GameObject("Eye").AddComponent<TestDistance>();
        td.transform.position = new Vector3(1, 2, 3);
        td.target = new GameObject("Target");
        td.distance = 4;
        Host.Step(Frame);
        // The target is placed distance units ahead on z: 3 + 4 = 7.
        Assert.Equal(new Vector3(1, 2, 7), td.target.transform.position);
    }

    [Fact]
    public void SpriteAtlasMonoSetsSpritesFromItsAtlases()
    {
        GameObject holder = new GameObject("Atlases");
        // The holder stays inactive until its atlas list is filled.
        holder.SetActive(false);
        SpriteAtlasMono mono = holder.AddComponent<SpriteAtlasMono>();
        mono.atlasList.Add(Resources.Load<UnityEngine.U2D.SpriteAtlas>("UI/Battle/NumAtlas"));
        holder.SetActive(true);
        Image image = Image(canvas.transform, "Icon", 0, 0).GetComponent<Image>();
        mono.SetSprite(image, "NumAtlas", "7");
        Assert.Equal("7", image.sprite.name);
        // An unknown sprite name and an unknown atlas name both leave the current sprite in place.
        mono.SetSprite(image, "NumAtlas", "missing");
        mono.SetSprite(image, "Other", "1");
        Assert.Equal("7", image.sprite.name);
        Assert.Equal("3", mono.GetImageSprite("NumAtlas", "3").name);
        // GetImageSprite returns null for an atlas the list doesn't hold.
        Assert.Null(mono.GetImageSprite("Other", "3"));
    }

    [Fact]
    public void CameraZoomDriveMovesSidewaysByTimeNotFrames()
    {
        CameraZoomDrive drive = new GameObject("Cam", typeof(Camera)).AddComponent<CameraZoomDrive>();
        Host.SetKey(KeyCode.A, true);
        // Holding A moves x by 10 per second: ten steps of 0.1 s and then twenty steps of 0.05 s
        // each add 10.
        Host.Run(1f, 0.1f);
        Assert.Equal(10f, drive.transform.position.x, 1);
        Host.Run(1f, 0.05f);
        Assert.Equal(20f, drive.transform.position.x, 1);
        Host.SetKey(KeyCode.A, false);
        Host.SetAxis("Mouse ScrollWheel", 0.1f);
        Host.Step(0.1f);
        // A scroll of 0.1 lowers the field of view to 59.
        Assert.Equal(59f, drive.GetComponent<Camera>().fieldOfView);

        // A middle-button drag of the pointer alone: 50 px right and 30 up move the camera against it
        Host.SetAxis("Mouse ScrollWheel", 0f);
        Host.SetMouse(new Vector2(100, 100), false, 2);
        Host.Step(0.1f);
        Host.SetMouse(new Vector2(150, 130), true, 2);
        Host.Step(0.1f);
        // The move is two units per pixel: x goes from 20 to -80 and y from 0 to -60.
        Assert.Equal(new Vector3(20f - 100f, -60f, 0), drive.transform.position);
    }
}

public class TiltTests : UiTest
{
    [Fact]
    public void SimpleAccelerationDriftsWithTiltWithinItsBox()
    {
        // Starts at (10, 20), and tilt moves it 30 units per second per unit of acceleration.
        // After 0.5 s x has gained 7.5 and y has lost 15.
        GameObject bg = Image(canvas.transform, "Background", 10, 20);
        SimpleAcceleration drift = bg.AddComponent<SimpleAcceleration>();
        Host.SetAcceleration(new Vector3(0.5f, -1f, 0));
        Host.Run(0.5f, 0.1f);
        Assert.Equal(new Vector2(17.5f, 5f), ((RectTransform)bg.transform).anchoredPosition);
        Host.Run(2f, 0.1f);
        // After two more seconds x stops at 25 and y stays at 5, the limits of its box in this
        // test.
        Assert.Equal(new Vector2(25f, 5f), ((RectTransform)bg.transform).anchoredPosition);
    }
}
