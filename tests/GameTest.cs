using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean engine state: PlayerPrefs cleared, time scale 1, the first scene
/// loaded anew through the example's own scene code. What the stand-ins print is kept in Printed.
/// </summary>
public abstract class GameTest
{
    protected readonly StringWriter Printed = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(Printed);
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        AudioListener.pause = false;
        LevelSelection.Currentlevel = 0;
        Scenes.Start();
    }

    protected static SoundManager Sound => SoundManager.Instance;

    protected static string Active => SceneManager.GetActiveScene().name;

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Step(0);
    }

    /// <summary>
    /// Loads that level of GamePlay, runs its first frames, dismisses the objective and forgets
    /// what was printed so far.
    /// </summary>
    protected GameManager Play(int level = 0)
    {
        PlayerPrefs.SetInt("LevelIndex", level);
        Load("GamePlay");
        Engine.Step(0.1f);
        InstructionSystem.instance.OkObj();
        Engine.Step(0.1f);
        Printed.GetStringBuilder().Clear();
        return GameManager.Instance;
    }

    protected int Count(string printed) => Regex.Matches(Printed.ToString(), Regex.Escape(printed)).Count;
}
