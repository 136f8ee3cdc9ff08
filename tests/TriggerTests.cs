/*
 * Builds small gameplay scenes around single trigger components and fires their OnTriggerEnter and
 * OnTriggerExit messages by hand. The tests then check the instruction text, the sounds, the
 * objects switched on and off, and when the level-complete background appears. Play() starts a
 * gameplay scene whose controller exposes LevelCompletedBg and the camera script. Timed effects
 * are checked by running just short of and just past each expected moment.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;

public class TriggerTests : GameTest
{
    /// <summary>
    /// Makes one new "Swapped" object per flag and sets each one active or inactive to match,
    /// giving ObjToOn and ObjToOff lists whose starting state is known.
    /// </summary>
    static GameObject[] Objects(params bool[] active) =>
        System.Array.ConvertAll(active, on => { var go = Scenes.Make("Swapped"); go.SetActive(on); return go; });

    /// <summary>
    /// Sends the message straight to the trigger's object, so no physics overlap is needed.
    /// </summary>
    static void Enter(Component trigger, Collider other) => trigger.gameObject.SendMessage("OnTriggerEnter", other);

    static string Message => InstructionSystem.instance.ObjText.text;

    [Fact]
    public void InstructionTriggersChainAndTheLastCompletesTheLevel()
    {
        var game = Play();
        var first = Scenes.Add<InstructionCollider>("First");
        var last = Scenes.Add<InstructionCollider>("Last");
        first.MsgStr = "Go on";
        first.NextInst = last.gameObject;
        last.MsgStr = "Done";
        last.IsCompTrigger = true;
        Engine.Step(0.1f);
        // One step in, the trigger named as NextInst has been switched off and waits to be reached
        // through the chain.
        Assert.False(last.gameObject.activeSelf);
        Enter(first, Scenes.Player);
        // Only the first character of MsgStr is on screen when checked at once, with no step in
        // between, so "G" is expected for "Go on".
        Assert.Equal("G", Message);
        Assert.False(game.CamScript.IsCrosshairEnabled);
        Assert.True(last.gameObject.activeSelf);
        Assert.False(first.gameObject.activeSelf);
        Assert.False(game.LevelCompletedBg.activeSelf);
        // The last trigger has IsCompTrigger set, so entering it completes the level after one
        // step.
        Enter(last, Scenes.Player);
        Engine.Step(0.1f);
        Assert.True(game.LevelCompletedBg.activeSelf);
    }

    [Fact]
    public void CompletionZoneCompletesTheLevelForThePlayerOnly()
    {
        var game = Play();
        var zone = Scenes.Finish(0);
        Assert.False(zone.NextLevel.activeSelf);
        // A collider named Enemy is ignored; only the player completes the level.
        Enter(zone, Scenes.Add<Collider>("Enemy"));
        Engine.Step(0.1f);
        Assert.False(game.LevelCompletedBg.activeSelf);
        Enter(zone, Scenes.Player);
        Engine.Step(0.1f);
        Assert.True(game.LevelCompletedBg.activeSelf);
        // Completing also switches off the zone's first child.
        Assert.False(zone.transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void KillCountsCompleteTheLevelOrBringTheNextWave()
    {
        var game = Play();
        var wave = Scenes.Add<KillcounterWave>("Wave");
        Scenes.Make("Enemies", wave.transform);
        wave.NextWave = Scenes.Make("NextWave");
        wave.Str = "Next wave";
        var counter = Scenes.Add<KillCounter>("Counter");
        var chatter = counter.gameObject.AddComponent<AudioSource>();
        Scenes.Make("Enemies", counter.transform);
        Engine.Step(0.1f);
        Assert.Same(SoundManager.Instance.WarChatter, SoundManager.Instance.Effects.clip);
        Assert.False(wave.NextWave.activeSelf);
        // Renaming the child to AllKilled is how the test marks the wave as cleared.
        wave.transform.GetChild(0).name = "AllKilled";
        Engine.Step(0.1f);
        // "N" is the first character of the wave's Str, shown as the next wave turns on.
        Assert.Equal("N", Message);
        Assert.True(wave.NextWave.activeSelf);
        InstructionSystem.instance.OkObj();
        // Two steps are taken before checking, so completion is not expected on the same step as
        // the rename.
        counter.transform.GetChild(0).name = "AllKilled";
        Engine.Step(0.1f);
        Engine.Step(0.1f);
        // Completion also turns off the war chatter source on the counter's object.
        Assert.False(chatter.enabled);
        Assert.True(game.LevelCompletedBg.activeSelf);
        // The level-complete ad is shown once, within a second after completion.
        Scenes.Run(1);
        Assert.Equal(1, Count("ShowLevelPauseCompleteQuitAds(levelcomplete)"));
    }

    [Fact]
    public void JailTakesThePrisonerOffTheMapAndRepeatsOnEachEntry()
    {
        Play();
        var jail = Scenes.Add<JailTrigger>("Jail");
        jail.MsgStr = "Follow me";
        jail.Prisoner = Scenes.Make("Prisoner");
        // The minimap item lets the test check that entering the jail removes the prisoner from
        // the map.
        var item = jail.Prisoner.AddComponent<bl_MiniMapItem>();
        jail.ObjToOn = Objects(false);
        jail.ObjToOff = Objects(true);
        Enter(jail, Scenes.Player);
        Assert.False(item.IsOnMap);
        Assert.Equal("F", Message);
        Assert.Same(SoundManager.Instance.FollowMe, SoundManager.Instance.Effects.clip);
        Assert.True(jail.ObjToOn[0].activeSelf);
        Assert.False(jail.ObjToOff[0].activeSelf);
        // The object is switched off again by hand; seeing it on after a second entry shows the
        // switching repeats on each entry rather than once.
        jail.ObjToOn[0].SetActive(false);
        Enter(jail, Scenes.Player);
        Assert.True(jail.ObjToOn[0].activeSelf);
    }

    [Fact]
    public void HelicopterLeavesWithPlayerAndPrisonerAndCompletesTheLevel()
    {
        var game = Play();
        var heli = Scenes.Add<HeliCopterTrigger>("Zone");
        heli.MsgStr = "Get in";
        var mover = Scenes.Add<AutoMoveAndRotate>("Helicopter");
        mover.Speed = Vector3.right;
        heli.Helicopter = mover.transform;
        heli.ObjToOn = Objects(false);
        heli.ObjToOff = Objects(true);
        heli.LastCamera = Objects(false)[0];
        heli.lastEnemies = Objects(false)[0];
        heli.time = 2;
        var prisoner = Scenes.Add<Collider>("Prisoner");
        prisoner.gameObject.tag = "Prisoner";
        // With the player alone, nothing changes yet; the prisoner-tagged collider's entry is what
        // hides the prisoner and switches on the final camera and enemies.
        Enter(heli, Scenes.Player);
        Assert.False(heli.LastCamera.activeSelf);
        Enter(heli, prisoner);
        Assert.False(prisoner.gameObject.activeSelf);
        Assert.True(heli.ObjToOn[0].activeSelf && heli.LastCamera.activeSelf && heli.lastEnemies.activeSelf);
        Assert.False(heli.ObjToOff[0].activeSelf);
        Assert.Equal("G", Message);
        heli.gameObject.SendMessage("OnTriggerExit", Scenes.Player);
        // After an exit and a new entry, an Enemy collider also enters; the instruction is then
        // dismissed, and the timeline below runs from this point.
        Enter(heli, Scenes.Player);
        Enter(heli, Scenes.Add<Collider>("Enemy"));
        InstructionSystem.instance.OkObj();
        // The helicopter starts moving between 5.9 and 6.0 seconds.
        Scenes.Run(5.9f);
        Assert.False(mover.move);
        Scenes.Run(0.1f);
        Assert.True(mover.move);
        Scenes.Run(1.9f);
        // Speed is one unit along x, so 1.9 seconds of movement is expected to carry it past x =
        // 1.5.
        Assert.True(mover.transform.position.x > 1.5f);
        // With time = 2, completion falls between 7.9 and 8.1 seconds, about two seconds after
        // take-off.
        Assert.False(game.LevelCompletedBg.activeSelf);
        Scenes.Run(0.2f);
        Assert.True(game.LevelCompletedBg.activeSelf);
        Assert.Equal(1, Count("ShowLevelPauseCompleteQuitAds(levelcomplete)"));
    }

    [Fact]
    public void BombCountsDownExplodesAndCompletesTheLevel()
    {
        var game = Play();
        var bomb = Scenes.Add<BombExplosion>("Bomb");
        bomb.TotalTime = 3;
        bomb.PrgText = Scenes.Add<Text>("PrgText");
        bomb.ObjToOn = Objects(false);
        bomb.ObjToOff = Objects(true);
        bomb.Explodables = new[] { Scenes.Add<Rigidbody>("Left").gameObject, Scenes.Add<Rigidbody>("Right").gameObject };
        var shown = "";
        // Thirty-five steps of 0.1 seconds cover 3.5 seconds, past TotalTime = 3. A text is
        // appended only when it differs from the end of what has already been collected, so the
        // countdown reads "3210".
        for (int i = 0; i < 35; i++)
        {
            Engine.Step(0.1f);
            if (!shown.EndsWith(bomb.PrgText.text)) shown += bomb.PrgText.text;
        }
        Assert.Equal("3210", shown);
        Assert.True(bomb.ObjToOn[0].activeSelf);
        Assert.False(bomb.ObjToOff[0].activeSelf);
        // The explosion pushes the first explodable towards positive x and the second towards
        // negative x.
        Assert.True(bomb.Explodables[0].GetComponent<Rigidbody>().velocity.x > 0);
        Assert.True(bomb.Explodables[1].GetComponent<Rigidbody>().velocity.x < 0);
        Assert.Equal("What a brave soldier you are Bravo.....", Message);
        // Completion comes between 9.5 and 10.0 seconds after the explosion.
        Scenes.Run(9.5f);
        Assert.False(game.LevelCompletedBg.activeSelf);
        Scenes.Run(0.5f);
        Assert.True(game.LevelCompletedBg.activeSelf);
    }

    [Fact]
    public void ArrowLightsEachSegmentInTurnAndRepeats()
    {
        Play();
        var arrow = Scenes.Add<BlinkingArrow>("Arrow");
        arrow.Arrowmat = new[] { new Material { name = "Dark" }, new Material { name = "Lit" } };
        arrow.Rend = new[] { Scenes.Add<Renderer>("A"), Scenes.Add<Renderer>("B"), Scenes.Add<Renderer>("C") };
        // Each segment stays lit for about 0.2 seconds while the one before it goes dark. After C,
        // 0.4 more seconds bring the light back to A, so the cycle repeats.
        Engine.Step(0.1f);
        Scenes.Run(0.2f);
        Assert.Same(arrow.Arrowmat[1], arrow.Rend[0].material);
        Scenes.Run(0.2f);
        Assert.Same(arrow.Arrowmat[0], arrow.Rend[0].material);
        Assert.Same(arrow.Arrowmat[1], arrow.Rend[1].material);
        Scenes.Run(0.2f);
        Assert.Same(arrow.Arrowmat[0], arrow.Rend[1].material);
        Assert.Same(arrow.Arrowmat[1], arrow.Rend[2].material);
        Scenes.Run(0.4f);
        Assert.Same(arrow.Arrowmat[1], arrow.Rend[0].material);
    }

    [Fact]
    public void MovingMessageReadsItsFirstChildsText()
    {
        Play();
        var message = Scenes.Add<MovingMessgae>("Message");
        Scenes.Add<Text>("Line", message.transform).text = "Well done";
        Engine.Step(0.1f);
        // str is private, so it is read through reflection. After one step it holds the first
        // child's Text.
        Assert.Equal("Well done", typeof(MovingMessgae).GetField("str", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(message));
    }
}
