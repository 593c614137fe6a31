using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the host as a user would, on a save folder of its own, and types commands into it.
/// </summary>
public abstract class Game : IDisposable
{
    protected readonly List<string> log = new List<string>();
    readonly string folder = Path.Combine(Path.GetTempPath(), "shooter-test-" + Guid.NewGuid());

    protected Game()
    {
        Application.persistentDataPath = folder;
        UnityEngine.Random.InitState(7);
        Debug.output = log.Add;
        GameManager.instance = null;
        LoadManager.instance = null;
        AudioManager.instance = null;
        Program.Start();
    }

    public void Dispose()
    {
        Assert.Empty(Engine.errors);
        if (Directory.Exists(folder)) Directory.Delete(folder, true);
    }

    /// <summary>
    /// Runs the commands and returns what the last one printed.
    /// </summary>
    protected string Type(params string[] commands)
    {
        string output = "";
        foreach (string command in commands) output = Program.Command(command);
        return output;
    }

    protected static T Find<T>(string name) where T : Component =>
        Engine.All.First(go => go.name == name && go.GetComponent<T>() != null).GetComponent<T>();

    protected static GameManager Run => GameManager.instance;

    protected static PlayerData Save => LoadManager.instance.playerData;

    /// <summary>
    /// Intro to the main scene.
    /// </summary>
    protected void ToMain() => Type("wait 4.2");

    /// <summary>
    /// From the main scene into a map, starting as character id.
    /// </summary>
    protected void StartRun(int map = 1, int id = 0)
    {
        ToMain();
        if (map == 2) Save._MissionTwo = 1;
        Type("click MissionBt", "click MissonMap" + map + "Bt", "wait 0.1");
        for (int i = 0; i < id; i++) Type("click Next");
        Type("click Start" + id, "wait 0.1");
    }
}
