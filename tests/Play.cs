// Runs the game as the example host does: a fresh data folder, the scenes of example/, frames
// stepped by the stand-in, and the host's typed commands. Tests share the engine, so none run at once.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
    protected readonly string data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected Play()
    {
        Engine.Reset(data);
        Scenes.Register();
    }

    /// <summary>Loads a scene and runs its first frame, as the host's "load" does.</summary>
    protected void Load(int scene) { Program.Run("load " + scene); }

    protected string Run(string command) { return Program.Run(command); }

    protected void Seconds(float seconds) { Program.Run("seconds " + seconds); }

    protected static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

    protected static string Text(string name) { return Get<Text>(name).text; }

    public void Dispose()
    {
        Assert.Empty(Engine.Errors);
        Engine.Reset(data);
        Directory.Delete(data, true);
    }
}
