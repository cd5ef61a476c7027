using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using SpiritFrame;
using Xunit;

// The engine stand-in is static, as Unity is: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the program does and gives input as the program takes it.
static class Play
{
    public static string Save;

    // A new start of the program on the given save file (a new one if none), with a fixed seed.
    public static void Start(string save = null)
    {
        Host.Reset();
        MVC.Models.Clear();
        MVC.Views.Clear();
        MVC.CommandMap.Clear();
        Save = save ?? Path.GetTempFileName();
        Host.SaveFile = Save;
        // Saver reads its quest slots once, when the program first uses it.
        typeof(Saver).GetField("quest123", BindingFlags.NonPublic | BindingFlags.Static)
            .SetValue(null, new[] { PlayerPrefs.GetInt("Quest1", 0), PlayerPrefs.GetInt("Quest2", 0), PlayerPrefs.GetInt("Quest3", 0) });
        UnityEngine.Random.InitState(7);
        Scenes.Start(Save);
    }

    public static string Prefs(params string[] lines)
    {
        string file = Path.GetTempFileName();
        File.WriteAllLines(file, lines);
        return file;
    }

    public static string Do(params string[] lines)
    {
        var output = new StringWriter();
        foreach (string line in lines)
            Commands.Run(line, output);
        Assert.Empty(Host.Errors);
        return output.ToString();
    }

    // What the engine logs to standard error while the action runs.
    public static string Log(Action action)
    {
        TextWriter error = Console.Error;
        var log = new StringWriter();
        Console.SetError(log);
        try { action(); }
        finally { Console.SetError(error); }
        return log.ToString();
    }

    public static Transform UI { get { return GameObject.FindGameObjectWithTag("UI").transform; } }
    public static Player Player { get { return GameObject.FindGameObjectWithTag("Player").GetComponent<Player>(); } }
    public static WorldGenerator World { get { return GameObject.FindGameObjectWithTag("WorldGenerator").GetComponent<WorldGenerator>(); } }

    public static Transform Find(string path)
    {
        return path.Split('/').Aggregate(UI, (t, name) => t.Find(name));
    }

    public static bool Shown(string path) { return Find(path).gameObject.activeInHierarchy; }
    public static string Text(string path) { return Find(path).GetComponent<Text>().text; }
    public static float Fill(string path) { return Find(path).GetComponent<Image>().fillAmount; }

    // Starts a run and waits until the car drives.
    public static void Run()
    {
        Do("tap OnClickStart", "wait 6");
        Assert.True(Player.IsStart);
    }

    // Puts a pooled object on the player's path, dx ahead.
    public static GameObject Ahead(string name, float dx, float z = 0f)
    {
        GameObject go = Game.Instance.ObjectPool.Spawn(name);
        go.transform.SetParent(name.StartsWith("Car") ? World.cars : World.transform);
        if (go.GetComponent<Car>() != null)
            go.GetComponent<Car>().Init(0f, true, 1);
        else
            go.GetComponent<oil>().Init(0f, 1);
        go.transform.position = new Vector3(Player.transform.position.x + dx, 0f, z);
        return go;
    }
}

// Records what the game sends, as a view does.
class Listener : View
{
    public static System.Collections.Generic.List<object> Heard = new System.Collections.Generic.List<object>();
    public static string Event;
    public override string Name { get { return "Listener"; } }
    public override void RegisterEvents() { AttentionEvents.Add(Event); }
    public override void HandleEvent(string eventName, object data) { Heard.Add(data); }

    public static void Listen(string eventName)
    {
        Event = eventName;
        Heard.Clear();
        MVC.RegisterView(new GameObject("Listener").AddComponent<Listener>());
    }
}
