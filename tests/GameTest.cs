/*
 * Base class for the game's xUnit tests. Its constructor sends Console output into a buffer,
 * points Application.persistentDataPath at a new temporary folder, clears PlayerPrefs and boots
 * the game through Player, and Dispose restores the console and deletes the folder. Tests drive
 * the game with Player.Run command lines and check the printed text. Parallel runs are off because
 * the console and PlayerPrefs belong to the whole process.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as the player does, with its settings in a temporary folder.
public abstract class GameTest : IDisposable
{
    readonly StringWriter _output = new StringWriter();
    readonly TextWriter _console = Console.Out;
    readonly string _folder = Directory.CreateTempSubdirectory().FullName;

    protected GameTest()
    {
        Console.SetOut(_output);
        Application.persistentDataPath = _folder;
        PlayerPrefs.DeleteAll();
        Player.Boot();
    }

    public void Dispose()
    {
        Console.SetOut(_console);
        Directory.Delete(_folder, true);
    }

    protected string Output => _output.ToString();

    protected void Clear() => _output.GetStringBuilder().Clear();

    protected static void Run(params string[] lines)
    {
        foreach (var line in lines) Player.Run(line);
    }

    /// <summary>
    /// Invariant formatting keeps a dot as the decimal mark in any culture. The closing wait of 10
    /// gives the shot time to play out before the next check.
    /// </summary>
    protected static void Shot(float x, float y, float pull = 1) =>
        Run(FormattableString.Invariant($"aim {x} {y}"), FormattableString.Invariant($"shoot {pull}"), "wait 10");

    protected static T[] All<T>() where T : Component => (T[])UnityEngine.Object.FindObjectsOfType(typeof(T));

    protected static T Find<T>() where T : Component => All<T>()[0];

    protected static Vector3 At(string name) => GameObject.Find(name).transform.position;

    /// <summary>
    /// The cue ball is the one PEBall outside the PEBalls rack whose collider is not a trigger.
    /// Single throws unless exactly one matches.
    /// </summary>
    protected static PEBall CueBall() => All<PEBall>().Single(b => b.transform.parent != Find<PEBalls>().transform && !b.GetComponent<CircleCollider2D>().isTrigger);

    protected static void AssertNear(Vector3 expected, Vector3 actual, float within = 0.01f) =>
        Assert.True(Vector3.Distance(expected, actual) < within, $"expected {expected}, was {actual}");
}
