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

/// <summary>A battle started as the program starts one (the example's start-up scene and battle
/// set-up), with the plane at (0, -400) of the battle root, whose local space is the world's.</summary>
public abstract class BattleTest : EngineTest
{
    protected const float Frame = 1f / 30f;
    protected BattleManager bm;
    protected readonly Transform plane;
    protected readonly System.Collections.Generic.List<int> coins = new System.Collections.Generic.List<int>();

    protected BattleTest()
    {
        StartUp.LayScene();
        Host.Step(Frame);
        bm = StartUp.StartBattle((i, s) => coins.Add(i));
        plane = GameObject.Find("Plane").transform;
    }

    /// <summary>Creates a virus and steps the frames until it is on the field and has moved once.</summary>
    protected VirusData Spawn(int id, int nType, string blood, Vector3 pos, float speed = 0f, System.Action<VirusData> setUp = null)
    {
        VirusData v = bm.virusSys.CreateVirus(id, nType, BigNumber.New(blood), 1, 90f, pos, new Vector2(0, -1), speed, 10, 0);
        if (setUp != null) setUp(v);
        for (int i = 0; i < 5 && v.state == VirusState.Creating; i++) Host.Step(Frame);
        Host.Step(Frame);
        return v;
    }

    /// <summary>Holds or releases the mouse over a point of the battle field.</summary>
    protected static void Press(Vector3 world, bool held)
    {
        Host.SetMouse(new Vector2(world.x + 320, world.y + 568), held);
        Host.Step(Frame);
    }
}

/// <summary>The program started with a main Lua script, as `dotnet run --project example -- main.lua` starts it.</summary>
public abstract class LuaTest : EngineTest
{
    protected const float Frame = 1f / 30f;
    readonly string script = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-test-" + System.Guid.NewGuid() + ".lua");
    protected SLua.LuaState state;

    protected void StartWith(string lua)
    {
        System.IO.File.WriteAllText(script, lua);
        sluaAux.luaSvrManager.mainScript = script;
        try
        {
            StartUp.LayScene();
            Host.Step(Frame);
        }
        finally
        {
            sluaAux.luaSvrManager.mainScript = string.Empty;
            System.IO.File.Delete(script);
        }
        state = sluaAux.luaSvrManager.getInstance().GetLuaState();
    }

    /// <summary>A value the script left in its global table R.</summary>
    protected object R(string key) { return state.getTable("R")[key]; }
}
