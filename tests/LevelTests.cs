/*
 * Drives scene 5 with typed commands (key presses, moves, mouse aim, clicks, field sets and waits)
 * and checks named objects, component fields, the active scene and what survives a restart. Within
 * a test, Run continues the current session, while a later Start restarts the program on the
 * PlayerPrefs the earlier sessions left, so a second Start is how saving is tested. Timings are
 * pinned by waits on either side of a threshold, such as 1.9 s and then 0.2 s around two seconds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;
using Xunit;
using static System.FormattableString;

/// <summary>A level's jobs, scene 5 (every level has the same layout).</summary>
public class LevelTests : Play
{
    [Fact]
    public void EscapePausesAndResumesContinueResumesExitLoadsTheMenu()
    {
        // One Escape pauses, with time scale 0 and the pause panel shown; the second Escape below
        // undoes both.
        Start(5, "key Escape");
        Assert.True(Time.timeScale == 0 && Active("PausePanel"));
        Run("key Escape");
        Assert.True(Time.timeScale == 1 && !Active("PausePanel"));
        Run("key Escape\nclick Pause Continue");
        Assert.True(Time.timeScale == 1 && !Active("PausePanel"));
        Run("key Escape\nclick Pause Exit");
        Assert.True(Time.timeScale == 1 && Scene == 0);
    }

    [Fact]
    public void MusicIsSilentInTheMenuAndPlaysOnInLevelsUntilSceneTwenty()
    {
        Start(0);
        Assert.Equal(0, Get<AudioSource>("Music").volume);
        // The 1.1 s wait covers the one-second fade before the saved level 7 loads.
        Run("set Level level 7\nclick Menu Continue\nwait 1.1");
        Assert.Equal(7, Scene);
        Assert.True(Get<AudioSource>("Music").isPlaying);
        Assert.Equal(0.5f, Get<AudioSource>("Music").volume);
        Run("key Escape\nclick Pause Exit\nwait 0.1");
        // Exactly one Music object after returning to the menu: it is neither lost nor doubled by
        // the menu scene.
        Assert.Single(Engine.objects, o => o.name == "Music");
        Start(0, "click Menu StartGameFirst\nwait 1.1");
        Assert.Null(Program.Find("Music"));
    }

    [Fact]
    public void PositionalSoundFallsWithDistanceAndPansBySide()
    {
        Start(5, "move Player 80 0");
        var radio = Get<AudioSource>("Radio");
        // At x 80 the radio plays at 0.15 volume panned half right; at 88 it is louder and panned
        // left, so the player is nearer and on its other side; at the origin it is silent.
        Assert.Equal((0.15f, 0.5f), (radio.volume, radio.panStereo));
        Run("move Player 88 0");
        Assert.True(radio.volume > 0.15f && radio.panStereo < 0);
        Run("move Player 0 0");
        Assert.Equal(0, radio.volume);
    }

    [Fact]
    public void SoundTriggerPlaysWhenThePlayerEnters()
    {
        Start(5);
        Assert.False(Get<AudioSource>("SoundTrigger").isPlaying);
        Run("move Player 80 0");
        Assert.True(Get<AudioSource>("SoundTrigger").isPlaying);
    }

    [Fact]
    public void BlobsVanishUnlessInADryPlace()
    {
        Start(5, "wait 3.1");
        Assert.Null(Program.Find("Blob1"));
        Assert.NotNull(Program.Find("Blob2"));
    }

    [Fact]
    public void CollectingEveryItemOnceGivesTheSpawnObjectsTheirFlags()
    {
        // Pressing F twice at the first item still counts it once, and the spawn objects stay off
        // until the second item at x 45 is taken; then only the first two turn on.
        Start(5, "move Player 40 0\nkey F\nkey F");
        Assert.Equal(1, Get<CollectionItemsManager>("ManagerCollection").collected_Item);
        Assert.False(Active("spawningObj"));
        Run("move Player 45 0\nkey F");
        Assert.True(Active("spawningObj") && Active("spawningObj_2") && !Active("spawningObj_3"));
    }

    [Fact]
    public void CutscenePlaysOnEntryOnceAndLoadsTheNextScene()
    {
        Start(5, "move Player 30 0");
        Assert.Equal(PlayState.Playing, Get<PlayableDirector>("CutScene").state);
        // 1.9 s and then 0.2 s bracket a two-second cutscene: still scene 5 before, scene 6 after.
        Run("wait 1.9");
        Assert.Equal(5, Scene);
        Run("wait 0.2");
        Assert.Equal(6, Scene);
        // After this restart the player is back at the cutscene spot (30, 0) and the director
        // stays paused past 2.1 s, so the cutscene does not play again.
        Start(5, "wait 2.1");
        Assert.Equal(new Vector3(30, 0), Position("Player"));
        Assert.Equal(PlayState.Paused, Get<PlayableDirector>("CutScene").state);
        Assert.Equal(5, Scene);
    }

    [Fact]
    public void KeyCutsceneNeedsFAndTheKeyAndUsesTheKeyUp()
    {
        Start(5, "move Player 35 0\nkey F\nwait 2.1");
        Assert.Equal(PlayState.Paused, Get<PlayableDirector>("KeyCutScene").state);
        Run(TakeKey + "move Player 35 0\nwait 0.5");
        Assert.Equal(PlayState.Paused, Get<PlayableDirector>("KeyCutScene").state);
        Run("key F");
        Assert.Equal(PlayState.Playing, Get<PlayableDirector>("KeyCutScene").state);
        Run("wait 2.1");
        Assert.Equal(6, Scene);
        // PointToDestroy turns true when the key NPC hands over its key, so false here means the
        // key was used up, and the restart below shows that is saved.
        Assert.False(Get<Keys>("Player").PointToDestroy);
        Start(5);
        Assert.False(Get<Keys>("Player").PointToDestroy);
    }

    [Fact]
    public void RemovedObjectsStayGoneInLaterSessions()
    {
        Start(5, "move Player 55 0");
        Assert.True(Active("Crate"));
        Run("key F");
        Assert.False(Active("Crate"));
        Start(5);
        Assert.False(Active("Crate"));
    }

    [Fact]
    public void KeyBarrierRemovesItsObjectFromTheNextLoadOnlyForAKeyHolder()
    {
        // A keyless visit to x 60 in the first session removes nothing, as the second session
        // shows; there the key holder reaches x 60, the planks stay for that session and are gone
        // only on the next load.
        Start(5, "move Player 60 0");
        Start(5, TakeKey);
        Assert.True(Active("Planks"));
        Run("move Player 60 0");
        Assert.True(Active("Planks"));
        Start(5);
        Assert.False(Active("Planks"));
    }

    [Fact]
    public void DoorStateIsSavedOnFOrEscapeAndAClosedDoorShowsItsLines()
    {
        // A closed door answers F with its first line, in Russian because no language is saved
        // yet.
        Start(5, "move Player 25 0\nkey F");
        Assert.True(Active("DialoguePanel"));
        Assert.Equal("Door: строка 1", Get<Text>("DialogueText").text);
        Run("set Door Open True\nkey Escape");
        Start(5);
        Assert.True(Get<Doors>("Door").Open);
    }

    [Fact]
    public void SwitchTurnsTheLightsOnForGood()
    {
        Start(5, "move Player 50 0\nkey F");
        Assert.True(Active("lights") && !Active("OpenElectricalDoor") && !Active("Switch"));
        Start(5);
        Assert.True(Active("lights") && !Active("OpenElectricalDoor"));
    }

    [Fact]
    public void EnemyPatrolsInTurnSeesAndChasesThePlayerAndItsSavedPositionComesBack()
    {
        Start(5, "wait 3");
        var enemy = Get<Enemy_1>("Enemy");
        // After 3 s waypointIndex is 1 and the enemy is past x 25; after 5.5 s it is 0 again and
        // the enemy is below x 30.
        Assert.True(enemy.waypointIndex == 1 && Position("Enemy").x > 25);
        Run("wait 2.5");
        Assert.True(enemy.waypointIndex == 0 && Position("Enemy").x < 30);
        Run("move Player 26 20");
        Assert.True(enemy.PlayerEnter && Active("EnemyHit") && Get<AudioSource>("Enemy").isPlaying);
        Run("move Player 33 17\nwait 0.5");
        Assert.Equal(new Vector3(33, 17), Get<UnityEngine.AI.NavMeshAgent>("Enemy").destination);
        Vector3 saved = Position("Enemy");
        Run("click Enemy Save");
        Start(5);
        // Precision 0 compares x rounded to whole units, so the restored enemy only has to be near
        // the saved spot.
        Assert.Equal(saved.x, Position("Enemy").x, 0);
    }

    [Fact]
    public void FlashlightAimsSwitchesDrainsRecoversAndIsSaved()
    {
        Start(5, "mouse -5 0\nwait 0.02");
        // Aiming left at (-5, 0) turns the flashlight to 180 degrees, checked to one decimal, and
        // flips its y scale to -1.
        Assert.Equal(180, Program.Find("Flashlight").transform.rotation.eulerAngles.z, 1);
        Assert.Equal(-1, Program.Find("Flashlight").transform.localScale.y);
        Run("wait 10");
        var flashlight = Get<Flashlight1>("Flashlight");
        Assert.Equal(60, flashlight.Energy_Int);
        Assert.True(Active("Energy_1") && !Active("Energy_2"));
        Run("key Q");
        Assert.True(!Active("Lighter") && Get<AudioSource>("Flashlight").isPlaying);
        Run("wait 5");
        // After 5 s with the light off the energy reads 40; after SaveData both the off light and
        // the 40 come back on restart.
        Assert.Equal(40, flashlight.Energy_Int);
        Run("click Flashlight SaveData");
        Start(5);
        Assert.True(!Active("Lighter") && Get<Flashlight1>("Flashlight").Energy_Int == 40);
    }

    [Fact]
    public void BeamFreezesTheEnemyItPointsAt()
    {
        Start(5);
        Vector3 at = Position("Enemy");
        // Invariant keeps a dot as the decimal separator in the typed coordinates whatever the
        // current culture.
        Run(Invariant($"mouse {at.x} {at.y}\nmove Player 24 16\nwait 1"));
        var enemy = Get<Enemy_1>("Enemy");
        Assert.True(enemy.LightEnter > 0 && enemy.speed == 0 && Position("Enemy").x - at.x < 0.1f);
        Run("mouse 0 0\nwait 0.2");
        Assert.Equal(2, enemy.speed);
    }

    [Fact]
    public void LampSwitchesWithFAndGoesOutSevenSecondsAfterBeingLit()
    {
        Start(5, "move Player 28 23\nkey F\nwait 0.02");
        Assert.True(Active("LampLight") && Get<AudioSource>("Lamp").isPlaying);
        // 0.02 s plus 6.8 s is 6.82 s after F with the lamp still lit; 0.3 s more reaches 7.12 s,
        // when it is out.
        Run("wait 6.8");
        Assert.True(Active("LampLight"));
        Run("wait 0.3");
        Assert.False(Active("LampLight"));
    }

    [Fact]
    public void MessageHidesThreeSecondsAfterItShows()
    {
        Start(5, "wait 2.9");
        Assert.True(Active("Msg"));
        Run("wait 0.2");
        Assert.False(Active("Msg"));
    }

    [Fact]
    public void NpcLinesShowOneByOneAndTheFinishedNpcHandsOverItsKeyForGood()
    {
        Start(5, "click Localization SetEng\nmove Player 5 0\nkey F");
        Assert.Equal("KeyNPC: line 1", Get<Text>("DialogueText").text);
        Run("key F");
        Assert.Equal("KeyNPC: line 2", Get<Text>("DialogueText").text);
        Run("key F\nwait 0.1");
        Assert.True(!Active("DialoguePanel") && !Active("KeyNPC"));
        Assert.True(Get<Keys>("Player").PointToDestroy);
        Start(5, "wait 0.02");
        Assert.False(Active("KeyNPC"));
    }

    [Fact]
    public void NotesShowTheCodeAndOnlyTheRightCodeOpensTheSafe()
    {
        Start(5);
        string code = Get<RandomCode>("CodeManager").codeNum.ToString();
        // An int prints no leading zeros, so a length of 4 puts codeNum between 1000 and 9999.
        Assert.Equal(4, code.Length);
        Assert.Equal(code, string.Concat(Enumerable.Range(0, 4).Select(i => Get<TextMesh>("Code" + i).text)));
        // Picks 1001 when the code is 1000 and 1000 otherwise, so this entry always differs from
        // the real code.
        Run("click Safe EnterCode " + (code == "1000" ? "1001" : "1000"));
        Assert.False(Get<SafeCode>("Safe").Open || Active("AchiveMessage"));
        Run("click Safe EnterCode " + code);
        Assert.True(Get<SafeCode>("Safe").Open && Active("AchiveMessage"));
        Start(5);
        Assert.Equal(code, Get<TextMesh>("Code0").text + Get<TextMesh>("Code1").text + Get<TextMesh>("Code2").text + Get<TextMesh>("Code3").text);
        Assert.True(Get<AchivmentsManager>("Achievements").CompleteAchive_2);
    }

    [Fact]
    public void HidingInTheWardrobeTakesThePlayerOutOfTheEnemysSight()
    {
        Start(5, "wait 1\nmove Player 26 21");
        var enemy = Get<Enemy_1>("Enemy");
        Assert.True(enemy.PlayerEnter);
        Run("key F\nwait 3");
        Assert.True(Get<Player>("Player").EnterInShkaf);
        Assert.False(enemy.PlayerEnter || enemy.PlayerWasEntered);
        Run("move Player 26 24");
        Assert.False(Get<Player>("Player").EnterInShkaf);
    }

    [Fact]
    public void PlayerPositionIsSavedWithTheSceneAndRestoredWhenItLoadsAgain()
    {
        // Only the move and the three F presses come before the restart. Scene 5 brings the player
        // back to (5.5, 0.5) while scene 6 starts at the origin, so the stored position belongs to
        // scene 5.
        Start(5, "move Player 5.5 0.5\nkey F\nkey F\nkey F");
        Start(5);
        Assert.Equal(new Vector3(5.5f, 0.5f), Position("Player"));
        Start(6);
        Assert.Equal(new Vector3(0, 0), Position("Player"));
    }
}
