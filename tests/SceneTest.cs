using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each case starts from an empty scene with PlayerPrefs in a file of its own.
/// </summary>
public abstract class SceneTest : IDisposable
{
    private readonly string m_prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs.json");

    protected SceneTest()
    {
        AppStore.ClearPurchases();
        AdNetwork.RewardedVideoAvailable = true;
        EngineHost.Reset(m_prefs);
    }

    public void Dispose()
    {
        Assert.DoesNotContain(EngineHost.Log, line => line.StartsWith("Exception"));
        EngineHost.Reset(m_prefs);
        File.Delete(m_prefs);
    }

    /// <summary>Loads the main scene and runs its first frame.</summary>
    protected static GameScene Play()
    {
        GameScene scene = GameScene.Build();
        scene.Play();
        EngineHost.RunFrames(1);
        return scene;
    }

    /// <summary>Quits and plays the game again on the same saved data.</summary>
    protected GameScene Restart()
    {
        EngineHost.Quit();
        EngineHost.Reset(m_prefs);
        return Play();
    }

    protected static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    /// <summary>The first child of the object that holds a T.</summary>
    protected static T Child<T>(Component parent) where T : Component
    {
        return parent.transform.Cast<Transform>().Select(t => t.GetComponent<T>()).First(c => c != null);
    }

    protected static bool Logged(string line)
    {
        return EngineHost.Log.Contains(line);
    }
}
