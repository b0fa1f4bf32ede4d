using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on a fresh engine: no objects, the clock at 0, a 640x1136 screen.</summary>
public abstract class EngineTest : IDisposable
{
    protected EngineTest()
    {
        Host.Reset();
        Host.SetScreen(640, 1136);
    }

    public void Dispose() { Host.Reset(); }
}

/// <summary>Builds UI the way a scene holds it: an overlay canvas at the origin (screen points are
/// its local points), an EventSystem, and images on it; the mouse is driven through the host.</summary>
public abstract class UiTest : EngineTest
{
    protected readonly GameObject canvas;
    protected const float Frame = 1f / 30f;

    protected UiTest()
    {
        new GameObject("EventSystem", typeof(UnityEngine.EventSystems.EventSystem));
        canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas));
        ((RectTransform)canvas.transform).sizeDelta = new Vector2(640, 1136);
    }

    protected GameObject Image(Transform parent, string name, float x, float y, float size = 100f)
    {
        GameObject go = new GameObject(name, typeof(UnityEngine.UI.Image));
        go.transform.SetParent(parent, false);
        RectTransform rt = (RectTransform)go.transform;
        rt.anchoredPosition = new Vector2(x, y);
        rt.sizeDelta = new Vector2(size, size);
        return go;
    }

    protected static void Mouse(float x, float y, bool held) { Host.SetMouse(new Vector2(x, y), held); Host.Step(Frame); }

    protected static void Click(float x, float y) { Mouse(x, y, true); Mouse(x, y, false); }
}
