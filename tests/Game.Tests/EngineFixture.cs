using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on a fresh engine: no objects, the clock at 0, a 640x1136 screen, the
/// program's data in a folder of the tests'.</summary>
public abstract class EngineTest : IDisposable
{
    protected EngineTest()
    {
        Host.Reset();
        Host.SetScreen(640, 1136);
        Host.DataFolder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-tests-data");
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

/// <summary>The start-up scene laid out with the version server on this machine serving a copy of its
/// data folder, and the program's data folder fresh.</summary>
public abstract class StartTest : EngineTest, System.IDisposable
{
    protected const float Frame = 1f / 30f;
    protected readonly string served = Fresh("served");
    readonly string data = Fresh("data");
    VersionServer.Server server;

    static string Fresh(string what)
    {
        string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-test-" + what + "-" + System.Guid.NewGuid());
        System.IO.Directory.CreateDirectory(dir);
        return dir;
    }

    protected StartTest()
    {
        foreach (string f in System.IO.Directory.GetFiles(VersionServer.Server.DataFolder))
            System.IO.File.Copy(f, System.IO.Path.Combine(served, System.IO.Path.GetFileName(f)));
        Host.DataFolder = data;
        VersionData._versionChecked = false;
    }

    protected void Serve(bool on)
    {
        if (on) server = new VersionServer.Server(served, new System.Uri(ClientSettings.Get("urlSettings")).Port);
        else if (server != null) { server.Dispose(); server = null; }
    }

    /// <summary>Steps frames (giving the network real time) until the condition holds.</summary>
    protected static bool WaitFor(System.Func<bool> condition)
    {
        for (int i = 0; i < 1000 && !condition(); i++) { Host.Step(Frame); System.Threading.Thread.Sleep(5); }
        return condition();
    }

    protected static bool GameStarted() { return sluaAux.luaSvrManager.getInstance().IsLoaded; }

    public new void Dispose()
    {
        Serve(false);
        base.Dispose();
        System.IO.Directory.Delete(served, true);
        System.IO.Directory.Delete(data, true);
    }

    void System.IDisposable.Dispose() { Dispose(); }
}

/// <summary>The program started with a main Lua script, as `dotnet run --project example -- main.lua` starts it.</summary>
public abstract class LuaTest : StartTest
{
    readonly string script = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-test-" + System.Guid.NewGuid() + ".lua");
    protected SLua.LuaState state;

    protected void StartWith(string lua)
    {
        System.IO.File.WriteAllText(script, lua);
        sluaAux.luaSvrManager.mainScript = script;
        Serve(true);
        try
        {
            StartUp.LayScene();
            WaitFor(GameStarted);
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
