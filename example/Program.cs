// The start: does the engine's part of the game's host. It lays out the start-up scene, points the
// engine at the game's assets, steps the frames and prints what the game reports.
using System;
using System.IO;
using Scene;
using UnityEngine;
using UnityEngine.EventSystems;

public static class Program
{
    public static int Main(string[] args)
    {
        Host.SetScreen(640, 1136);
        string assets = Path.Combine(AppContext.BaseDirectory, "Resources");
        if (Directory.Exists(assets)) Host.AssetFolder = assets;

        // The start-up scene: the UI camera, the UI root (a canvas the UI camera sees), an
        // EventSystem, and the "Scene" object.
        GameObject uiCamera = new GameObject("UICamera", typeof(Camera), typeof(CameraAjustor));
        GameObject uiRoot = new GameObject("UIRoot", typeof(RectTransform), typeof(Canvas));
        Canvas canvas = uiRoot.GetComponent<Canvas>();
        canvas.renderMode = RenderMode.ScreenSpaceCamera;
        canvas.worldCamera = uiCamera.GetComponent<Camera>();
        new GameObject("EventSystem", typeof(EventSystem));
        GameObject scene = new GameObject("Scene", typeof(StartUpScene));
        Console.WriteLine("scene: {0}, {1} (height {2}), {3}", scene.name, uiCamera.name,
            uiCamera.GetComponent<CameraAjustor>().curHeight, uiRoot.name);

        int frames = 0;
        for (; frames < 60; frames++) Host.Step(1f / 30f);
        Console.WriteLine("frames: {0}, time {1:F1}s", frames, Time.time);
        return 0;
    }
}
