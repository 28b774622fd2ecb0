using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The scripts share static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from empty PlayerPrefs, reset statics and a scene built by the example's own builder.</summary>
public abstract class GameTest
{
    protected const float Frame = SceneBuilder.Frame;
    protected readonly SceneBuilder Game = new SceneBuilder();
    protected GameUI UI => Game.UI;
    protected PlayerManage Manage => Game.Manage;

    /// <summary>The scripts' statics as the game starts them, taken before any test runs.</summary>
    static readonly (FieldInfo field, object value)[] Statics =
        new[] { typeof(GlobalScripts), typeof(Gun), typeof(Selectmanage), typeof(PlayerRayController) }
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToArray();

    protected GameTest()
    {
        foreach (var (field, value) in Statics) field.SetValue(null, value);
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Console.SetError(TextWriter.Null);
    }

    /// <summary>The briefing of a level (scene 1), played for the given seconds.</summary>
    protected void Briefing(int level, float seconds = 3)
    {
        GlobalScripts.CurrLevelIndex = level;
        Game.Load(1);
        Game.Run(seconds);
    }

    /// <summary>A level (scene 2), played by default past its ready countdown.</summary>
    protected void Play(int level, float seconds = 11)
    {
        GlobalScripts.CurrLevelIndex = level;
        Game.Load(2);
        Game.Run(seconds);
    }

    /// <summary>Plays frame by frame until the condition holds, for at most the given seconds.</summary>
    protected void RunUntil(Func<bool> condition, float seconds)
    {
        for (float t = 0; !condition(); t += Frame)
        {
            Assert.True(t < seconds, "did not happen in time");
            Game.Run(Frame);
        }
    }

    protected static int Count(string name) => UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.name == name);

    protected static bool Near(Vector3 a, Vector3 b) => Vector3.Distance(a, b) < 0.01f;

    protected static BoxCollider Box(GameObject enemy, string part) => enemy.transform.FindChild(part).GetComponent<BoxCollider>();
}
