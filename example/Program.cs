// The start: does the engine's part of the game's host. It lays out the start-up scene, points the
// engine at the game's assets, steps the frames, plays a short battle with the mouse as a player
// would, and prints what the game reports.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class Program
{
    const float Frame = 1f / 30f;

    public static int Main(string[] args)
    {
        Host.SetScreen(640, 1136);
        string assets = Path.Combine(AppContext.BaseDirectory, "Resources");
        if (Directory.Exists(assets)) Host.AssetFolder = assets;
        UnityEngine.Random.InitState(7);
        // The main Lua script, when one is given (none ships with the project).
        if (args.Length > 0) sluaAux.luaSvrManager.mainScript = Path.GetFullPath(args[0]);

        // The version server on this machine, at the address the client's settings name.
        using VersionServer.Server server = new VersionServer.Server(VersionServer.Server.DataFolder, new Uri(ClientSettings.Get("urlSettings")).Port);
        GameObject scene = StartUp.LayScene();
        Host.Step(Frame);
        Console.WriteLine("scene: {0}, UI camera height {1}", scene.name, Scene.GameSceneManager.uiCameraObj.GetComponent<CameraAjustor>().curHeight);
        // The version check runs first; the game (Lua) starts once the client is up to date.
        for (int i = 0; i < 600 && !sluaAux.luaSvrManager.getInstance().IsLoaded; i++) { Host.Step(Frame); System.Threading.Thread.Sleep(5); }
        UnityEngine.UI.Text tip = GameObject.Find("VersionCheck").transform.Find("Container/BoxLoading/CheckTip/Text").GetComponent<UnityEngine.UI.Text>();
        Console.WriteLine("version check: {0} (v{1}.{2}){3}", sluaAux.luaSvrManager.getInstance().IsLoaded ? "up to date, game started" : "did not pass",
            ClientDefine.LOCAL_PROGRAM_VERSION, VersionData.GetLocalVersion(), tip.text.Length > 0 ? " " + tip.text : "");

        int coins = 0;
        BattleManager bm = StartUp.StartBattle((i, s) => coins++);
        SliverCoinManager.getInstance().ResetEndPos(new Vector3(-280, 520, 0));
        // The viruses the game's Lua would create for the first wave.
        Dictionary<int, VirusData> viruses = new Dictionary<int, VirusData>();
        int[] types = { 1, 1, 19, 16 };
        for (int i = 0; i < types.Length; i++)
        {
            VirusData v = bm.virusSys.CreateVirus(i + 1, types[i], BigNumber.New((300 + 150 * i).ToString()), 1, 90f,
                new Vector3(-210 + 140 * i, 300, 0), new Vector2(i % 2 == 0 ? 0.6f : -0.6f, -0.8f).normalized, 1.5f, 10, 0);
            viruses[v.id] = v;
        }

        // The player holds the mouse down below the plane and sweeps it left and right.
        int kills = 0;
        for (int second = 1; second <= 8; second++)
        {
            for (int f = 0; f < 30; f++)
            {
                float x = 320 + 200 * Mathf.Sin((second * 30 + f) * Frame * 1.5f);
                Host.SetMouse(new Vector2(x, 140), true);
                Host.Step(Frame);
                foreach (VirusData v in new List<VirusData>(viruses.Values))
                {
                    if (!v.IsDead()) continue;
                    // On a kill the game's Lua sends a silver coin from the virus to the counter.
                    kills++;
                    SliverCoinManager.getInstance().CoinBorn(v.obj.localPosition, v.obj.localPosition + new Vector3(0, 60, 0), 0f, v.id, "coin");
                    viruses.Remove(v.id);
                }
            }
            List<string> health = new List<string>();
            foreach (VirusData v in viruses.Values) health.Add(v.id + ":" + v.blood.PrintString(1));
            Console.WriteLine("t={0:F0}s viruses [{1}] kills {2} coins {3}", Time.time, string.Join(" ", health), kills, coins);
        }
        Host.SetMouse(new Vector2(320, 140), false);
        Host.Step(Frame);
        bm.BattleEnd();
        Host.Step(Frame);
        Console.WriteLine("battle over: {0} kills, {1} coins, {2} frames", kills, coins, Time.frameCount);
        return 0;
    }
}
