/*
 * Checks that a Lua main script, started through the LuaTest fixture, can reach the game's C#
 * types and that the game calls back into the script. Each test hands a script to StartWith, which
 * lays the start-up scene and waits until the Lua server has loaded it. The script stores its
 * results in the global table R, which C# reads back with R(key). Lua integers come back as long
 * and floats as double. LuaCallTests share the Recorder script, whose callbacks append entries to
 * R.calls so the order of calls can be checked.
 */
using System.Collections.Generic;
using UI.Controller;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LuaBindingTests : LuaTest
{
    [Fact]
    public void ScriptDoesBigNumberArithmetic()
    {
        // Traced: 1234 + 5678 = 6912, printed short as "6.9K". Times 3 gives 20736, five digits
        // long. The copy minus 736 is 20000, so a compares greater (1). BigNumber('1.5', 'K') is
        // 1500.
        StartWith(@"R = {}
local a = BigNumber('1234')
a:Add(BigNumber('5678'))
R.short = a:PrintString(1)
a:Mut(BigNumber.New('3'))
R.full = a:PrintString(2)
R.len = a.Length
local c = BigNumber.Copy(a)
c:Sub(BigNumber('736'))
R.copy = c:PrintString(2)
R.cmp = a:Compare(c)
R.big = BigNumber('1.5', 'K'):PrintString(2)");
        Assert.True(sluaAux.luaSvrManager.getInstance().IsLoaded);
        Assert.Equal("6.9K", R("short"));
        Assert.Equal("20736", R("full"));
        Assert.Equal(5L, R("len"));
        Assert.Equal("20000", R("copy"));
        Assert.Equal(1L, R("cmp"));
        Assert.Equal("1500", R("big"));
    }

    [Fact]
    public void ScriptReadsAndWritesObjectProperties()
    {
        // SkillBulletData.dir is set from a plain {x, y, z} table. GetParam(1) returning 'b' shows
        // that the C# index of Params starts at 0, not at Lua's 1.
        StartWith(@"R = {}
T = {}
function T:Items(go)
    local s = SkillBulletData()
    s.id = 5
    s.dir = { x = 1, y = 2, z = 0 }
    s.power = BigNumber('40')
    R.id, R.dirY, R.power = s.id, s.dir.y, s.power:PrintString(2)
    local item = RenderItem.Get(go)
    item.Index = 3
    item.Params = { 'a', 'b' }
    R.param, R.index = item:GetParam(1), item.Index
end
function T:Rect(rt)
    rt.anchoredPosition = { x = 5, y = 6 }
    rt.sizeDelta = { x = 30, y = 40 }
    R.ax = rt.anchoredPosition.y
    R.size = rt.sizeDelta.x
end");
        // The object needs a RectTransform because T:Rect sets anchoredPosition and sizeDelta on
        // it.
        GameObject go = new GameObject("Item", typeof(RectTransform));
        UIManager.CallLuaFuncCall("T:Items", go);
        Assert.Equal(5L, R("id"));
        Assert.Equal(2.0, R("dirY"));
        Assert.Equal("40", R("power"));
        Assert.Equal("b", R("param"));
        Assert.Equal(3, go.GetComponent<RenderItem>().Index);

        // invoke calls T.Rect with the transform. The asserts then check that {x, y} tables
        // written from Lua arrive as Vector2 values on the component.
        state.getTable("T").invoke("Rect", go.transform);
        Assert.Equal(new Vector2(5, 6), ((RectTransform)go.transform).anchoredPosition);
        Assert.Equal(6.0, R("ax"));
        Assert.Equal(30.0, R("size"));
        Assert.Equal(new Vector2(30, 40), ((RectTransform)go.transform).sizeDelta);
    }

    [Fact]
    public void WrongArgumentFailsTheScriptWithTheWrappersMessage()
    {
        // Setting an int field to a string and passing a bool to SetValue both raise Lua errors.
        // Reading an unknown field does not raise, so ok3 is true. ConfigDataMgr() prints as
        // "null".
        StartWith(@"R = {}
local s = SkillBulletData()
R.ok, R.err = pcall(function() s.id = 'x' end)
R.ok2, R.err2 = pcall(function() BigNumber('1'):SetValue(true) end)
R.ok3 = pcall(function() return s.nothing end)
print(ConfigDataMgr())
R.text = tostring(ConfigDataMgr())");
        Assert.Equal(false, R("ok"));
        Assert.Equal(false, R("ok2"));
        Assert.Contains("No matched override function to call", (string)R("err2"));
        Assert.Equal(true, R("ok3"));
        Assert.Equal("null", R("text"));
    }

    [Fact]
    public void RadarSweepCallsItsLuaOnCompletion()
    {
        StartWith(@"R = { done = 0 }
T = {}
function T:Sweep(go)
    local r = RadarAnim.Get(go)
    r.beginAnlge = 0
    r.endAngle = 90
    r.m_Target = go
    r.OnCompletion = function() R.done = R.done + 1 end
    r:Reset()
end");
        GameObject go = new GameObject("Radar");
        UIManager.CallLuaFuncCall("T:Sweep", go);
        // After 0.3 s the 0-to-90 sweep has not finished. After 0.7 s it has finished once, and
        // 0.5 s more brings no second call.
        Host.Run(0.3f, Frame);
        Assert.Equal(0L, R("done"));
        Host.Run(0.4f, Frame);
        Assert.Equal(1L, R("done"));
        Assert.Equal(90f, go.transform.localEulerAngles.z, 1);
        Host.Run(0.5f, Frame);
        Assert.Equal(1L, R("done"));
    }

    [Fact]
    public void ConfigTablesLoadThroughLua()
    {
        StartWith(@"R = {}
ConfigDataMgr.initialize()
T = {}
function T:Check()
    R.loaded = ConfigDataMgr.IsAllConfigLoaded()
    R.progress = ConfigDataMgr.GetConfigLoadProcess()
    R.table = ConfigDataMgr.GetData(0) ~= nil
end");
        // Straight after initialize the tables are not loaded yet. After 0.2 s of frames they are,
        // with progress 1.0.
        state.getTable("T").invoke("Check");
        Assert.Equal(false, R("loaded"));
        Host.Run(0.2f, Frame);
        state.getTable("T").invoke("Check");
        Assert.Equal(true, R("loaded"));
        Assert.Equal(1.0, R("progress"));
        Assert.Equal(true, R("table"));
        // The C# side sees the same Virus table that Lua loaded.
        Assert.Equal("healer", ConfigDataMgr.getInstance().GetData(ConfigDataType.Virus).rows[2][1]);
    }
}

public class LuaCallTests : LuaTest
{
    /// <summary>
    /// rec(name) builds a method (self, s, i) that appends "name:s:i". LuaText.hello holds
    /// non-ASCII text, so the label test can check that the text is passed through unchanged.
    /// </summary>
    const string Recorder = @"R = { calls = {} }
local function rec(name) return function(self, s, i) R.calls[#R.calls + 1] = name .. ':' .. tostring(s) .. ':' .. tostring(i) end end
T = { F = rec('F') }
Battle = { KillVirus = function(self, go) R.kills = (R.kills or 0) + 1 end }
REWARDADSKD = {}
for _, n in ipairs({ 'RewardVideoLoaded', 'RewardVideoShow', 'RewardVideoPlayComplete', 'RewardVerify', 'RewardVideoPlayClose', 'RewardVideoUnLoad' }) do
    REWARDADSKD[n] = rec(n)
end
LuaText = { hello = '你好，世界 ✓' }";

    List<string> Calls()
    {
        List<string> l = new List<string>();
        SLua.LuaTable calls = (SLua.LuaTable)R("calls");
        // Reads from index 1 up to the first nil, as Lua arrays are 1-based.
        for (int i = 1; calls[i] != null; i++) l.Add((string)calls[i]);
        return l;
    }

    [Fact]
    public void VirusKillReachesTheScript()
    {
        StartWith(Recorder);
        BattleManager bm = StartUp.StartBattle(null);
        VirusData v = bm.virusSys.CreateVirus(1, 1, BigNumber.New("10"), 1, 90f, Vector3.zero, new Vector2(0, -1), 1f, 10, 0);
        Host.Run(0.2f, Frame);
        // Blood 20 against the virus's 10 kills it, which must run the script's Battle:KillVirus
        // exactly once.
        bm.virusSys.UpdateBlood(v, BigNumber.New("20"));
        Assert.Equal(1L, R("kills"));
    }

    [Fact]
    public void AMissingNameInAScriptThatGuardsItsGlobalsIsLoggedAndTheProgramGoesOn()
    {
        // R and _G share a metatable whose __index raises on any missing key, so a read of an
        // undefined global or an undefined R field is an error. No Battle table is defined here.
        StartWith(@"R = setmetatable({ n = 0 }, { __index = function(_, k) error('undefined ' .. k) end })
function R:Count() self.n = self.n + 1 end
setmetatable(_G, getmetatable(R))");
        BattleManager bm = StartUp.StartBattle(null);
        VirusData v = bm.virusSys.CreateVirus(1, 1, BigNumber.New("10"), 1, 90f, Vector3.zero, new Vector2(0, -1), 1f, 10, 0);
        Host.Run(0.2f, Frame);
        bm.virusSys.UpdateBlood(v, BigNumber.New("20"));
        // R:Missing fails inside the script. The test expects that failure to leave the virus dead
        // and not to stop the call to R:Count that follows, so n ends at 1.
        UIManager.CallLuaFuncParam("R:Missing");
        UIManager.CallLuaFuncParam("R:Count");
        Host.Run(0.2f, Frame);
        Assert.True(v.IsDead());
        Assert.Null(R("missing"));
        Assert.Equal(1L, R("n"));
    }

    [Fact]
    public void StaticLabelShowsTheLuaTextEntryOrTheGameText()
    {
        StartWith(Recorder);
        Text Label(string key)
        {
            GameObject go = new GameObject("Label", typeof(Text));
            // The object is inactive while StaticLabel is added, so key is set before the
            // component's start-up code runs on activation.
            go.SetActive(false);
            go.AddComponent<StaticLabel>().key = key;
            go.SetActive(true);
            return go.GetComponent<Text>();
        }
        Assert.Equal("你好，世界 ✓", Label("hello").text);
        // "loading" has no LuaText entry, so the label falls back to the game's own text.
        Assert.Equal("Loading...", Label("loading").text);
    }

    [Fact]
    public void ScriptLoadsAndShowsARewardAdAndHearsItsCallbacks()
    {
        // The first RewardVideoLoaded also shows the ad once, before the load callback returns.
        StartWith(Recorder + @"
local sdk = RewardAdSdk.getInstance()
sdk:InitSlotId('slot')
sdk:ShowRewardAd()
R.ok, R.err = pcall(function() sdk:InitSlotId({}) end)
local loaded = REWARDADSKD.RewardVideoLoaded
REWARDADSKD.RewardVideoLoaded = function(self, s, i)
    loaded(self, s, i)
    if not R.shown then R.shown = true; sdk:ShowRewardAd(); R.left = sdk:GetRewardsAdsCount() end
end
sdk:LoadRewardAd('coins', 10, 'user')
R.before = sdk:GetRewardsAdsCount()");
        // Right after LoadRewardAd the count is still 0. The callbacks only come during the next
        // frame.
        Assert.Equal(0L, R("before"));
        Host.Step(Frame);
        Assert.Equal(false, R("ok"));
        Assert.IsType<string>(R("err"));
        Assert.Equal(0L, R("left"));
        // The stand-in verifies no reward, so Lua hears no RewardVerify
        Assert.Equal(new[] { "RewardVideoUnLoad::0", "RewardVideoLoaded::0", "RewardVideoShow::0", "RewardVideoPlayComplete::2",
            "RewardVideoPlayClose::0", "RewardVideoLoaded::0", "RewardVideoLoaded::0" }, Calls());
    }

    [Fact]
    public void WindowReappliesItsSortingOrders()
    {
        StartWith(Recorder);
        GameObject window = new GameObject("Window", typeof(Canvas), typeof(sluaAux.luaMonoBehaviour));
        window.GetComponent<Canvas>().sortingOrder = 100;
        GameObject child = new GameObject("Child", typeof(SpriteRenderer));
        child.transform.SetParent(window.transform);
        child.AddComponent<SortingOrderMono>().offset = SortingOrderMono.Level.Up;
        Host.Step(Frame);
        // The Up offset puts the child one above the window canvas: 100 + 1.
        Assert.Equal(101, child.GetComponent<SpriteRenderer>().sortingOrder);
        window.GetComponent<Canvas>().sortingOrder = 200;
        window.SetActive(false);
        window.SetActive(true);
        // No frame is stepped after the window is re-enabled, so the new order of 201 must be
        // applied during activation itself.
        Assert.Equal(201, child.GetComponent<SpriteRenderer>().sortingOrder);
    }
}
