/*
 * Base of every test class: the constructor resets the engine, clears PlayerPrefs, captures
 * console output into a log and starts the host, and Dispose fails the test if that log holds
 * "Exception:". Tests run one at a time because they share this static game and console. The
 * helpers wrap host commands, level choice and scene lookups.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh in the Menu, as the example does, and plays it through the
/// host's commands; an exception in the log fails it.
/// </summary>
public abstract class Play : System.IDisposable
{
    private readonly StringWriter log = new StringWriter();

    protected Play()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        // Output is redirected before the host starts, so startup messages reach the log too.
        System.Console.SetOut(log);
        Host.Start();
    }

    protected string Log
    {
        get { return log.ToString(); }
    }

    public void Dispose()
    {
        Assert.DoesNotContain("Exception:", Log);
    }

    protected static GameController Game
    {
        get { return Object.FindObjectOfType<GameController>(); }
    }

    protected static int Scene
    {
        get { return SceneManager.GetActiveScene().buildIndex; }
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Host.Execute(command);
    }

    protected static void Level(string toggle)
    {
        // Toggles the level in the menu, presses Start and waits a frame for it to load.
        Run("toggle Canvas/Levels/" + toggle + " on", "click Canvas/Levels/Start", "wait 0.1");
    }

    protected static T Find<T>(string path)
    {
        GameObject found = GameObject.Find(path);
        // Unity's bool conversion fails here on a missing object and reports the path.
        Assert.True(found, path);
        return found.GetComponent<T>();
    }

    protected static bool Shown(string path)
    {
        // GameObject.Find only returns active objects, so a hidden object counts as not shown.
        return GameObject.Find(path) != null;
    }

    protected static void Near(Vector3 expected, Vector3 actual)
    {
        // Positions within 0.01 units count as equal.
        Assert.True((expected - actual).magnitude < 0.01f, $"{expected} != {actual}");
    }
}
