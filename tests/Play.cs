using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example start's typed commands with PlayerPrefs in a file of their own, empty at the
/// start of each test; Start again is a restart of the program.
/// </summary>
public abstract class Play
{
    static readonly string prefs = Path.Combine(Path.GetTempPath(), "game-tests-PlayerPrefs.txt");

    protected Play()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
        File.Delete(prefs);
        Engine.Reset();
    }

    protected static void Start(int scene, string commands = "")
    {
        Program.Start(scene);
        Run(commands);
    }

    protected static void Run(string commands) => Program.Run(new StringReader(commands));

    protected static T Get<T>(string name) => Program.Find(name).GetComponent<T>();

    protected static bool Active(string name) => Program.Find(name).activeInHierarchy;

    protected static Vector3 Position(string name) => Program.Find(name).transform.position;

    protected static int Scene => SceneManager.GetActiveScene().buildIndex;

    /// <summary>Reads the key NPC's two lines to the end: it hands over its key.</summary>
    protected const string TakeKey = "move Player 5 0\nkey F\nkey F\nkey F\n";
}
