using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is shared: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the scenes that the host builds: frames, pointer, buttons and animation events.
/// Every test fails if a script threw along the way.
/// </summary>
public abstract class Play : IDisposable
{
    public void Dispose()
    {
        Assert.Empty(Engine.errors);
    }

    /// <summary>Starts afresh (setup runs on the empty saved data), loads the scene and runs its first frame.</summary>
    protected static void Load(int scene, Action setup = null)
    {
        Engine.Reset();
        setup?.Invoke();
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Engine.Step();
        Engine.Step();
    }

    /// <summary>The game scene, reached from the menu (which makes the save object) through loading.</summary>
    protected static void Game(Action setup = null)
    {
        Load(1, setup);
        ToGame();
    }

    protected static void ToGame()
    {
        Game_Save.Gs.nextScene = 3;
        SceneManager.LoadScene(2);
        Until(() => Engine.scene == 3);
        Engine.Step();
    }

    protected static void Frames(int n) { for (int i = 0; i < n; i++) Engine.Step(); }

    protected static void Seconds(float s) { Frames((int)(s * 60) + 2); }

    protected static void Until(Func<bool> done, int frames = 3000)
    {
        for (int i = 0; i < frames && !done(); i++) Engine.Step();
        Assert.True(done());
    }

    protected static GameObject Obj(string name) { return Scenes.Find(name); }

    protected static T Get<T>(string name) { return Scenes.Find(name).GetComponent<T>(); }

    protected static void Send(string name, string method, object arg = null) { Scenes.Find(name).SendMessage(method, arg); }

    protected static void Click(float x, float y)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        Input.mouseButtonDown = true;
        Engine.Step();
    }

    protected static int Money { get { return PlayerPrefs.GetInt("money"); } set { PlayerPrefs.SetInt("money", value); } }
}
