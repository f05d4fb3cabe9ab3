/*
 * Checks the defaults loaded from empty prefs, when saved values override them, and the timing and
 * branch details under scene 5's behaviour. Some tests write PlayerPrefs before Start, or set
 * component fields and disable the NavMeshAgent directly, to reach other branches, and
 * Random.InitState(1) fixes the random draws so those runs repeat.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : Play
{
    [Fact]
    public void EmptyPlayerPrefsLoadEveryDefault()
    {
        Start(0);
        // Empty prefs give language 0, fullscreen mode 1, resolution 0, volume 0.53 and saved
        // level 20.
        Assert.Equal((0, 1, 0, 0.53f, 20), (Get<LcalizationId>("Localization").Id_Lang, Get<Settings>("Settings").fullscreenMode,
            Get<Dropdown>("ResolutionDropdown").value, Get<Slider>("VolumeSlider").value, Get<SaveLevel>("Level").level));
        var achievements = Get<AchivmentsManager>("Achievements");
        Assert.False(achievements.CompleteAchive_1 || achievements.CompleteAchive_Chapter_1 || achievements.CompleteAchive_FinalSecret);
        Assert.Equal(0, achievements.CounterEggs);
        Start(5);
        Assert.False(Get<Keys>("Player").PointToDestroy || Get<Doors>("Door").Open || Active("lights"));
        Assert.Equal(new Vector3(0, 0), Position("Player"));
        Assert.Equal(20, Position("Enemy").x, 0);
        Assert.True(Active("Lighter") && Active("KeyNPC") && Active("Crate"));
        Assert.Equal(0, Get<CutSceneActivate>("CutScene").OncePlay);
    }

    [Fact]
    public void SavedNpcStateWinsOverItsDefaultsOnlyWhenBothKeysExist()
    {
        // NPC501 alone leaves the NPC up; only once NPC_id501 is also saved does the stored state
        // hide it.
        PlayerPrefs.SetFloat("NPC501", 0);
        PlayerPrefs.Save();
        Start(5, "wait 0.02");
        Assert.True(Active("KeyNPC"));
        PlayerPrefs.SetFloat("NPC_id501", 1);
        PlayerPrefs.Save();
        Start(5, "wait 0.02");
        Assert.False(Active("KeyNPC"));
    }

    [Fact]
    public void DialogueDropsOnLeavingStartsOnEntryForDiaAndGivesTaskLinesOnceTheTaskIsDone()
    {
        Start(5, "move Player 20 0\nkey F");
        Assert.True(Get<AudioSource>("Note").isPlaying);
        Run("key F\nmove Player 0 0");
        Assert.False(Active("DialoguePanel"));
        Assert.Equal(0, Get<DialogueSystem>("Dialogue").currentLine);
        Assert.True(Active("Note"));
        Run("move Player 15 0\nkey F");
        Assert.False(Active("DialoguePanel") || Active("Reward"));
        // Taking both items at x 40 and 45 completes the task, so the NPC at x 15 now thanks the
        // player, gives the reward and leaves.
        Run("move Player 40 0\nkey F\nmove Player 45 0\nkey F\nmove Player 15 0\nwait 0.1");
        Assert.Equal("TaskNPC: спасибо", Get<Text>("DialogueText").text);
        Assert.True(Active("Reward") && !Active("TaskNPC"));
        // Reaching x 10 starts DiaNPC's dialogue without another F.
        Run("key F\nmove Player 10 0");
        Assert.Equal("DiaNPC: строка 1", Get<Text>("DialogueText").text);
        Assert.True(Active("DialoguePanel") && !Active("DiaNPC"));
        Start(5, "wait 0.02");
        Assert.False(Active("TaskNPC"));
    }

    [Fact]
    public void EnemyFreezesInLampLightAndMovesAgainFourSecondsAfterLeavingIt()
    {
        Start(5, "move Player 28 23\nkey F\nmove Enemy2 28 20\nwait 0.1");
        var enemy = Get<Enemy_1>("Enemy2");
        Assert.True(enemy.EnterLampLight && enemy.speed == 0);
        Vector3 frozen = Position("Enemy2");
        // The lamp goes out about 7 s after F, so at 10.6 s the enemy is still frozen about 3.6 s
        // later, and by 11.2 s, about 4.2 s after, it moves again.
        Run("wait 10.5");
        Assert.True(!Active("LampLight") && enemy.speed == 0 && Position("Enemy2").Equals(frozen));
        Run("wait 0.6");
        Assert.Equal(2, enemy.speed);
    }

    [Fact]
    public void FInTheWardrobeMakesAHuntingEnemyThatHasNotSeenThePlayerSearchIt()
    {
        Random.InitState(1);
        Start(5, "move Player 26 21\nkey F\nwait 0.5");
        var enemy = Get<Enemy_1>("Enemy");
        Assert.True(Get<Player>("Player").EnterInShkaf && enemy.Found && enemy.PlayerEnter);
        Assert.Equal(new Vector3(26, 19), Get<UnityEngine.AI.NavMeshAgent>("Enemy").destination);
        Start(5);
        // mainPoint is cleared to take the other branch, which must give the same search point
        // (26, 19).
        Get<Enemy_1>("Enemy").mainPoint = null;
        Run("move Player 26 21\nkey F\nwait 0.5");
        Assert.Equal(new Vector3(26, 19), Get<UnityEngine.AI.NavMeshAgent>("Enemy").destination);
    }

    [Fact]
    public void EnemyPausesAtARandomWaypointAndReachesItsWaypointsWithoutTheAgent()
    {
        Random.InitState(1);
        Start(5, "set Enemy randomWay True\nwait 5");
        var enemy = Get<Enemy_1>("Enemy");
        Vector3 paused = Position("Enemy");
        Run("wait 1");
        Assert.True(enemy.speed == 0 && Position("Enemy").Equals(paused));
        Start(5);
        enemy = Get<Enemy_1>("Enemy");
        enemy.goToWaypoints = true;
        Get<UnityEngine.AI.NavMeshAgent>("Enemy").enabled = false;
        // With the agent disabled, the enemy and its second waypoint are placed on the line y
        // 15.7, and 8 s later waypointIndex is back at 0.
        Run("move EnemyWay2 30 15.7\nmove Enemy 20 15.7\nwait 8");
        Assert.Equal(0, enemy.waypointIndex);
    }

    [Fact]
    public void BatteryTiersLightTheBarsAndAnEmptyBatteryTurnsTheLightOff()
    {
        Start(5);
        foreach (var (energy, bars) in new[] { (20, 0), (60, 1), (120, 2), (190, 3) })
        {
            Run("set Flashlight Energy_Int " + energy);
            // Count(Active) counts lit bars: 20 lights none, 60 one, 120 two, 190 all three.
            Assert.Equal(bars, new[] { "Energy_1", "Energy_2", "Energy_3" }.Count(Active));
        }
        Run("wait 0.02");
        Assert.False(Active("Lighter"));
    }

    [Fact]
    public void FlashlightFlickersWhenItsTimerRunsOut()
    {
        Start(5, "set Flashlight timerToBlink 2\nwait 2.9");
        Assert.True(Active("Lighter"));
        bool flickered = false;
        // Forty frames of 0.02 s are sampled one by one, because a flicker may last a single frame
        // and one late check could miss it.
        for (int frame = 0; frame < 40; frame++)
        {
            Run("wait 0.02");
            flickered |= !Active("Lighter");
        }
        Assert.True(flickered);
    }
}
