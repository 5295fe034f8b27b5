using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Each test is a fresh play session with its own save folder, as a new run of the game.
/// </summary>
[Xunit.Collection("engine")]
public abstract class GameTest : IDisposable
{
    protected readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        EngineHost.Silent = true;
        EngineHost.SetSaveFolder(SaveFolder);
        EngineHost.NewSession();
    }

    /// <summary>Registers a scene and loads it as the first scene of the run.</summary>
    protected static void StartScene(string name, Action build)
    {
        EngineHost.RegisterScene(name, build);
        EngineHost.StartScene(name);
    }

    /// <summary>A new object with the given components, as a scene holds it.</summary>
    protected static GameObject Make(string name, params Type[] components)
    {
        return new GameObject(name, components);
    }

    public void Dispose()
    {
        try { Directory.Delete(SaveFolder, true); } catch (IOException) { }
    }
}
