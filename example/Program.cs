// The engine's part: loads the scenes in build order, creates each scene's objects as the scene
// would hold them (art and clips are blank placeholders with names), runs the frames and passes
// on clicks and trigger entries. Then it plays one session through the game's own classes.
using System;
using System.Reflection;
using CoverShooter;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Start loads Splash with a frame of zero length, so the first 0.1 s step of Run already calls
// Start on the splash objects. Run(7) is 70 such frames.
Scenes.Start();
Scenes.Run(7);
// A click arrives as a call to the screen's handler with the button's name. Any scene load it asks
// for happens at the end of the next frame, which is why each click below is followed by
// Run(0.1f).
Scenes.Menu.OnButtonClick("SoundOff");
Scenes.Menu.OnButtonClick("SoundOn");
Scenes.Menu.OnButtonClick("Play");
Scenes.Run(0.1f);
Scenes.LevelList.SelectLevel(0);
Scenes.Run(0.1f);
Scenes.Looks.SelectVehicle(1);
// Runs fifty frames; the tests expect the objective to be written out in full within thirty frames
// of the level's start.
Scenes.Run(5);
Console.WriteLine("Objective: " + InstructionSystem.instance.ObjText.text);
InstructionSystem.instance.OkObj();
GameManager.Instance.OnButtonClick("OkObj");
GameManager.Instance.OnButtonClick("Pause");
Console.WriteLine("Pause screen shown: " + GameManager.Instance.LevelPausedBg.activeSelf);
GameManager.Instance.OnButtonClick("Resume");
Scenes.Run(1);
// Delivers the trigger entry the engine would raise when the player's collider enters level 0's
// finish. Finish(0) finds the CompleteTrigger that Build put under Level0.
Scenes.Finish(0).gameObject.SendMessage("OnTriggerEnter", Scenes.Player);
Scenes.Run(1);
Console.WriteLine("Complete screen shown: " + GameManager.Instance.LevelCompletedBg.activeSelf);
// GetInt returns 0 for any key that was never set.
foreach (var key in new[] { "MaxPlayed", "LevelIndex", "CarIndex", "Coins" })
{
    Console.WriteLine(key + " " + PlayerPrefs.GetInt(key));
}

/// <summary>
/// Build is hooked to sceneLoaded and creates each scene's objects when a load finishes. The static
/// fields keep the objects that the session script and the tests reach later.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Sizes the level buttons, selectors, level objects and objective strings alike, so level
    /// indices run from 0 to 14.
    /// </summary>
    public const int LevelCount = 15;
    public static MainMenu Menu;
    public static LevelSelection LevelList;
    public static VehicleSelection Looks;
    public static Collider Player;

    /// <summary>Sets the build order and loads the first scene.</summary>
    public static void Start()
    {
        SceneManager.BuildOrder = new() { "Splash", "MainMenu", "LevelSelection", "VehicleSelection", "GamePlay" };
        // Removing the handler before adding it keeps exactly one Build handler when Start runs
        // again, as each test's setup does. Without it, every load would build its scene once per
        // earlier call.
        SceneManager.sceneLoaded -= Build;
        SceneManager.sceneLoaded += Build;
        SceneManager.LoadScene("Splash");
        // LoadScene only records the scene. This frame of zero length carries out the load at its
        // end, so Build runs here and the new objects get Start on the next step.
        Engine.Step(0);
    }

    /// <summary>Runs frames of 0.1 s of real time.</summary>
    public static void Run(float seconds)
    {
        // The frame count is seconds times ten, rounded: Run(1.4f) gives 14 frames, Run(0.1f)
        // gives one, and anything under 0.05 s gives none.
        for (int i = 0; i < Math.Round(seconds * 10); i++) Engine.Step(0.1f);
    }

    public static GameObject Make(string name, Transform parent = null)
    {
        var go = new GameObject(name);
        // With no parent the object stays at the root, where it is still stepped, and it is
        // destroyed on the next scene load unless kept.
        go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>
    /// AddComponent runs Awake at once, so fields the caller sets on the result afterwards are
    /// missing during Awake and present from Start on.
    /// </summary>
    public static T Add<T>(string name, Transform parent = null) where T : Component, new() => Make(name, parent).AddComponent<T>();

    /// <summary>
    /// Relies on the Finish child that Build adds under each Level object; Transform.Find looks
    /// only at direct children.
    /// </summary>
    public static CompleteTrigger Finish(int level) => GameManager.Instance.Levels[level].transform.Find("Finish").GetComponent<CompleteTrigger>();

    // Sets each field of that type, public or serialized, as the Inspector would.
    static void Fill<T>(object target, Func<string, T> value)
    {
        // Private fields are included, so serialized private fields get values too. Private fields
        // declared in a base class are not returned for the derived type.
        foreach (var f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            // The type must match exactly, so a field typed as a base or derived class is skipped.
            // Each matching field gets a fresh value made from its own name.
            if (f.FieldType == typeof(T)) f.SetValue(target, value(f.Name));
        }
    }

    static GameObject[] Many(string name, int count, bool button = false)
    {
        var all = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            // Names are numbered from zero: Many("Car", 2) gives Car0 and Car1.
            all[i] = Make(name + i);
            if (button) all[i].AddComponent<Button>();
        }
        return all;
    }

    static void Build(Scene scene)
    {
        Console.WriteLine("Scene: " + scene.name);
        switch (scene.name)
        {
            case "Splash":
                // Every string field of AdInitialization gets its own name with a "test-" prefix,
                // padded with spaces.
                Fill(Add<AdInitialization>("AdInitialization"), name => "  test-" + name + " ");
                var managers = Make("Managers");
                // Both managers mark this object as kept in their Awake, but only when no earlier
                // instance exists. A second Splash load therefore builds a duplicate that is
                // destroyed at the following load.
                managers.AddComponent<CoinsManager>();
                // Only the AudioClip fields are filled. Music and Effects are AudioSources,
                // created by Awake, which has already run.
                Fill(managers.AddComponent<SoundManager>(), name => new AudioClip { name = name });
                break;
            case "MainMenu":
                Menu = Add<MainMenu>("MainMenu");
                Menu.SoundOnBtn = Make("SoundOnBtn");
                Menu.SoundOnBtn.SetActive(false);
                Menu.SoundOffBtn = Make("SoundOffBtn");
                Menu.QuitDialogue = Make("QuitDialogue");
                Menu.QuitDialogue.SetActive(false);
                break;
            case "LevelSelection":
                LevelList = Add<LevelSelection>("LevelSelection");
                // Only the level buttons get a Button component; the selectors are bare objects.
                LevelList.LevelBtns = Many("LevelBtn", LevelCount, true);
                LevelList.LvlBtnSelector = Many("LvlBtnSelector", LevelCount);
                LevelList.ControlsMenu = Make("ControlsMenu");
                break;
            case "VehicleSelection":
                Looks = Add<VehicleSelection>("VehicleSelection");
                break;
            case "GamePlay":
                var instructions = Add<InstructionSystem>("InstructionSystem");
                instructions.ObjectiveBg = Make("ObjectiveBg");
                instructions.ObjText = Add<Text>("ObjText");
                var game = Add<GameManager>("GameManager");
                // Creates a root object for every GameObject field and a separate object holding a
                // Text for every Text field, each named after its field. PlayerCar and the screens
                // used below come from here.
                Fill(game, name => Make(name));
                Fill(game, name => Add<Text>(name));
                game.CamScript = Add<ThirdPersonCamera>("Camera");
                game.PlayerCar.tag = "Player";
                // Player keeps this collider so that the session can pass it in trigger entries.
                Player = game.PlayerCar.AddComponent<Collider>();
                game.PlayerRend = game.PlayerCar.AddComponent<Renderer>();
                // The index into these looks matches CarIndex: CarIndex 1 gives the material named
                // Look1.
                game.PlayerMat = new[] { new Material { name = "Look0" }, new Material { name = "Look1" } };
                game.AllCars = Many("Car", 2);
                game.Levels = Many("Level", LevelCount);
                game.ObjStr = new string[LevelCount];
                for (int i = 0; i < LevelCount; i++)
                {
                    game.ObjStr[i] = "Level " + (i + 1) + ": reach the zone";
                    // Each level's start point sits at x equal to its index, so level 2 puts the
                    // player at x 2.
                    Make("PlayerPos", game.Levels[i].transform).transform.position = new Vector3(i, 0, 0);
                    var finish = Add<CompleteTrigger>("Finish", game.Levels[i].transform);
                    Make("Marker", finish.transform);
                    // The NextLevel child is also stored on the trigger; Marker is only a child.
                    finish.NextLevel = Make("NextLevel", finish.transform);
                }
                // Fill created these screens active, so they are hidden here before the first
                // frame.
                foreach (var screen in new[] { game.LevelCompletedBg, game.LevelFailedBg, game.LevelPausedBg, game.LoadingBg })
                {
                    screen.SetActive(false);
                }
                break;
        }
    }
}
