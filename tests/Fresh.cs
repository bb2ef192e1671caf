using System;
using System.Reflection;
using UnityEngine;
using Xunit;

// The tests share the engine's static state (scene, time, PlayerPrefs), so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the test classes. xunit makes one instance per test, so every test starts from a first
/// run of the game on an empty scene, and ends by checking that nothing logged an error.
/// </summary>
public abstract class Fresh : IDisposable
{
    protected Fresh()
    {
        PlayerPrefs.DeleteAll();
        NewRun();
        Time.timeScale = 1;
        Screen.width = 800;
        Screen.height = 480;
        UnityEngine.Random.InitState(1);
        Scenes.Register();
        Application.RegisterScene("Empty", delegate { });
        Application.StartScene("Empty");
        Debug.errorCount = 0;
    }

    public void Dispose()
    {
        Screen.width = 800;
        Screen.height = 480;
        Assert.Equal(0, Debug.errorCount);
    }

    protected static FieldInfo Field(Type type, string name)
    {
        return type.GetField(name, BindingFlags.Static | BindingFlags.NonPublic);
    }

    /// <summary>
    /// The game's singletons as a new start of the program finds them.
    /// </summary>
    protected static void NewRun()
    {
        foreach (Type type in new Type[] { typeof(DataManager), typeof(MissionSystem), typeof(Load), typeof(AttackAnimationManager) })
        {
            Field(type, "instance").SetValue(null, null);
        }
        Field(typeof(DoodlePreferences), "initiliazed").SetValue(null, false);
    }

    protected static DataManager Data
    {
        get { return DataManager.GetInstance(); }
    }

    /// <summary>
    /// Loads the scene as the program does and runs its first frame.
    /// </summary>
    protected static void Open(string scene)
    {
        Application.StartScene(scene);
        Application.RunFrames(1);
    }

    protected static void Do(params string[] actions)
    {
        foreach (string action in actions)
        {
            Assert.True(Runner.Do(action), action);
        }
    }

    protected static T Get<T>(string name) where T : class
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }
}
