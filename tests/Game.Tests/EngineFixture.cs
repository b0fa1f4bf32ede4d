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
