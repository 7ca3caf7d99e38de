/*
 * Plays the game end to end through Play, which rebuilds the engine state and the title screen at
 * the start of each test, then checks each feature through scene names, component fields and the
 * text Program.Screen prints. Play.Do commands advance the game in steps. The thirst test's own
 * arithmetic makes a wait of 75 equal to 1.5 s, so one step is 0.02 s. The Move test's 0.6 units
 * in 10 steps then gives a walking speed of 3 units per second. The hiding, guard and death tests
 * depend on the distances in the shared SAFE_RUN and CAUGHT_RUN routes.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using State = GameStateController.State;

/// <summary>One test for each of the game's jobs, played in the example's scenes.</summary>
public class JobTests
{
    [Fact]
    public void TitleMenu_SpaceStartsWithTheTimerReset_ReturnOpensTheTable_EscapeQuits()
    {
        Play.Title();
        // The 50-step wait lets time pass on the title screen before Space, so an elapsed time
        // under 0.1 s shows that starting reset the timer.
        Play.Do("wait 50", "press Space");
        Assert.Equal("MapScene", Host.scene);
        Assert.True(Timer.GetElapsed() < 0.1f);
        // Title gives a fresh save folder and scene each time, so each key is tried from the same
        // menu.
        Play.Title();
        Play.Do("press Return");
        Assert.Equal("HighScoreTable", Host.scene);
        Play.Title();
        Play.Do("press Escape");
        Assert.True(Host.quitRequested);
    }

    [Fact]
    public void StartRun_SpaceResetsTimerAndDeathsAndLoadsTheLevel()
    {
        Play.Level();
        // A death is recorded first so that the later zero proves the restart cleared it.
        Play.Do(Play.CAUGHT_RUN);
        Assert.Equal(1, DeathCounter.GetCount());
        // Escape returns to the title, Space goes to the map, and the second Space after 20 steps
        // starts the level.
        Play.Do("press Escape", "press Space", "wait 20", "press Space");
        Assert.Equal("LevelMain", Host.scene);
        Assert.Equal(0, DeathCounter.GetCount());
        Assert.True(Timer.GetElapsed() < 0.1f);
    }

    [Fact]
    public void Move_AxesMoveThePlayerAtMaxSpeedInTheirDirection()
    {
        Play.Level();
        Transform player = Play.Find("Player").transform;
        // Ten steps of 0.02 s at 3 units per second is 0.6 units; the diagonal input must cover
        // that along the diagonal, about 0.424 on each axis, not 0.6 on each.
        Play.Do("move 1 1 10");
        Assert.Equal(0.6f / MathF.Sqrt(2), player.position.x, 3);
        Assert.Equal(0.6f / MathF.Sqrt(2), player.position.y, 3);
    }

    [Fact]
    public void Hide_BushHidesAndSnapsThePlayerAndTellsGuardsEnemiesAndThirst()
    {
        Play.Level();
        GameObject player = Play.Find("Player");
        // 145 steps at 3 units per second would only reach x 8.7, so the exact (10, 0, 0) below
        // shows the bush snapped the player into place.
        Play.Do("move 1 0 145");
        Assert.False(player.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(new Vector3(10, 0, 0), player.transform.position);
        // Hydration is read once the player is hidden so the wait can show that thirst doesn't
        // drain in the bush.
        float hydration = player.GetComponent<HydrationController>().hydration;
        // The guard looks down on the bush and the enemy comes to it.
        Play.Do("wait 350");
        // After 350 steps, 7 s, the game must still be Playing, so neither the guard nor the enemy
        // caught the hidden player.
        Assert.Equal(State.Playing, GameStateController.CurrentState);
        Assert.Equal(hydration, player.GetComponent<HydrationController>().hydration);
        // Walking on out of the bush shows the sprite again.
        Play.Do("move 1 0 40");
        Assert.True(player.GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void Patrol_GuardWalksItsWaypointsInALoopTurningTowardEach()
    {
        Play.Level();
        Transform guard = Play.Find("Guard").transform;
        // Neither the enemy nor thirst ends the game while the guard walks.
        Play.Find("Enemy").SetActive(false);
        Play.Get<HydrationController>("Player").consumpPerUnit = 0;
        // An angle of 90 faces up and 270 faces down: after 60 steps the guard heads up, after 160
        // it has turned down below y 5.5, and after 260 it heads up again below y 3.5.
        Play.Do("wait 60");
        Assert.Equal(90, guard.rotation.eulerAngles.z, 1);
        Play.Do("wait 100");
        Assert.Equal(270, guard.rotation.eulerAngles.z, 1);
        Assert.True(guard.position.y < 5.5f);
        Play.Do("wait 100");
        Assert.Equal(90, guard.rotation.eulerAngles.z, 1);
        Assert.True(guard.position.y < 3.5f);
    }

    [Fact]
    public void GuardSight_AGuardThatSeesThePlayerCatchesThem()
    {
        Play.Level();
        Play.Find("Enemy").SetActive(false);
        // CAUGHT_RUN stops near x 8.28 (138 steps at 3 units per second), short of the bush, then
        // waits 90 steps for the guard to look down.
        Play.Do(Play.CAUGHT_RUN);
        Assert.Equal(State.Lost, GameStateController.CurrentState);
        // The guard's catch must not also spawn a thirst death.
        Assert.Null(Play.Find("ThirstDeath(Clone)"));
        // The exclamation mark is expected at x 10, above y 6.
        GameObject mark = Play.Find("Exclamation(Clone)");
        Assert.True(mark.transform.position.y > 6);
        Assert.Equal(10, mark.transform.position.x);
        // The vision cone mesh is a fan of 31 vertices; RuleTests checks its edge angles.
        Assert.Equal(31, Play.Get<MeshFilter>("VisionCone").mesh.vertexCount);
    }

    [Fact]
    public void Enemy_OnScreenEnemyChasesAndCatchesALingeringPlayer()
    {
        Play.Level();
        // With the enemy left active, standing still for 190 steps, 3.8 s, must end in a catch by
        // the enemy within 1.5 units, not by thirst.
        Play.Do("wait 190");
        Assert.Equal(State.Lost, GameStateController.CurrentState);
        Assert.NotNull(Play.Find("CaughtDeath(Clone)"));
        Assert.Null(Play.Find("ThirstDeath(Clone)"));
        Vector3 gap = Play.Find("Enemy").transform.position - Play.Find("Player").transform.position;
        Assert.True(gap.magnitude < 1.5f);
    }

    [Fact]
    public void Caught_DeathAnimationFacesTheWayThePlayerWentMusicFadesSoundIsDelayed()
    {
        Play.Level();
        Play.Do(Play.CAUGHT_RUN);
        GameObject player = Play.Find("Player");
        GameObject death = Play.Find("CaughtDeath(Clone)");
        // The death object takes the player's position and the player's sprite is hidden, so only
        // one of them shows.
        Assert.Equal(player.transform.position, death.transform.position);
        // The player moved toward +x, which the Animation test shows as Direction 1, so the death
        // animation faces that way.
        Assert.Equal(1, death.GetComponent<Animator>().GetInteger("Direction"));
        Assert.False(player.GetComponent<SpriteRenderer>().enabled);
        // By the end of the run the music is expected to have faded fully to 0.
        Assert.Equal(0, Play.Get<AudioSource>("Music").volume);
        AudioSource sound = player.GetComponent<AudioSource>();
        Assert.Equal("Caught", sound.clip.name);
        Assert.True(sound.isPlaying);
        // The caught sound plays with its start delayed by CaughtScript's caughtSoundDelay.
        Assert.Equal(player.GetComponent<CaughtScript>().caughtSoundDelay, sound.delay);
    }

    [Fact]
    public void Thirst_DrainsOverTime_JugRefillsWithADrink_AlarmLoops_ZeroKills()
    {
        Play.Level();
        Play.Find("Enemy").SetActive(false);
        HydrationController hydration = Play.Get<HydrationController>("Player");
        AudioSource source = Play.Get<AudioSource>("Player");
        // The jug lies on the walk toward +x and must be gone once the player has passed over it.
        Play.Do("wait 75", "move 1 0 84");
        Assert.Null(Play.Find("WaterJug"));
        // 4 less 1.5 s waiting and 1.68 s walking, then half of 4 from the jug.
        Assert.Equal(2.82f, hydration.hydration, 1);
        // The drink plays one of the consume sounds at a volume from 0.5 to 1, with the pitch
        // varied by at most 10 percent.
        Assert.Contains(source.lastOneShot, hydration.consumeSounds);
        Assert.InRange(source.lastOneShotVolume, 0.5f, 1);
        Assert.InRange(source.pitch, 0.9f, 1.1f);
        // Draining one per second, as the arithmetic above shows, 100 more steps leave about 0.82,
        // where the alarm must loop; 50 more steps pass zero and the game is lost.
        Play.Do("wait 100");
        Assert.Equal("Alarm", source.clip.name);
        Assert.True(source.isPlaying && source.loop);
        Play.Do("wait 50");
        Assert.Equal(State.Lost, GameStateController.CurrentState);
        // The thirst death spawns on the player, and the alarm stops.
        Assert.Equal(Play.Find("Player").transform.position, Play.Find("ThirstDeath(Clone)").transform.position);
        Assert.False(source.isPlaying);
    }

    [Fact]
    public void GameState_PlayingUntilLostThenFixedUntilALevelStarts()
    {
        Play.Level();
        Assert.Equal(State.Playing, GameStateController.CurrentState);
        Play.Do(Play.CAUGHT_RUN);
        // Setting the state back to Playing after a loss must have no effect; only starting a
        // level again makes it Playing.
        GameStateController.CurrentState = State.Playing;
        Assert.Equal(State.Lost, GameStateController.CurrentState);
        Play.Do("press Escape", "press Space", "press Space");
        Assert.Equal(State.Playing, GameStateController.CurrentState);
    }

    [Fact]
    public void Deaths_ALossCountsADeathAndATombstoneShownOnTheHudAndTheEnding()
    {
        Play.Level();
        Play.Do(Play.CAUGHT_RUN);
        // The HUD shows the death count and the missing-person line, each on its own line.
        Assert.Contains("\n1\n1 Person Missing\n", Program.Screen());
        // Escape, Space, Space starts the level again, and the up-left walk reaches the exit to
        // the map.
        Play.Do("press Escape", "press Space", "press Space", "move -1 1 80");
        Assert.Equal("MapScene", Host.scene);
        // Space and an up-right walk of 80 steps then reach the ending, whose text counts the one
        // recorded death.
        Play.Do("press Space", "move 1 1 80");
        Assert.Equal("EndingScene", Host.scene);
        Assert.Contains("1 PERSON DIED TRYING TO CROSS THE BORDER", Program.Screen());
    }

    [Fact]
    public void RunTimer_TimeRunsAcrossScenesShownAsMinutesSecondsMillis()
    {
        Play.Level();
        // 3020 steps of 0.02 s are 60.4 s, shown as 1:00.4 followed by the rest of the
        // milliseconds.
        Play.Do("wait 3020");
        Assert.StartsWith("1:00.4", Play.Get<Text>("Time").text);
        // Leaving for the title doesn't reset the timer, so the elapsed time keeps its 60.4 s.
        Play.Do("press Escape");
        Assert.True(Timer.GetElapsed() > 60.4f);
    }

    [Fact]
    public void Finish_ATableRunNamesItselfOnAPausedDialogThenEnds()
    {
        Play.Level();
        // A first run with no deaths qualifies for the empty table, so the game pauses with
        // timeScale 0 and shows the name prompt.
        Play.Do(Play.SAFE_RUN);
        Assert.Equal(0, Time.timeScale);
        string screen = Program.Screen();
        Assert.Contains("New best run!", screen);
        Assert.Matches(@"\n0:0\d\.\d{3} with 0 deaths\n", screen);
        Assert.Contains("> _", screen);
        // Return on a blank name is ignored, and the same press, still held, submits no name typed after it.
        Host.Press(KeyCode.Return);
        Play.Do("wait 1", "type Ann Lee", "wait 5");
        Host.Release(KeyCode.Return);
        // Still being in the level after the release proves that no name was submitted; the fresh
        // press below submits it.
        Assert.Equal("LevelMain", Host.scene);
        Play.Do("press Return");
        Assert.Equal("EndingScene", Host.scene);
        // The submitted name becomes the best entry, and the ending reports no deaths.
        Assert.Equal("Ann Lee", HighScoreTable.GetHighScoreName());
        Assert.Contains("0 PEOPLE DIED TRYING TO CROSS THE BORDER", Program.Screen());
    }

    [Fact]
    public void HighScores_RankedByDeathsThenTime_SavedAndReadBackAtTheNextStart()
    {
        Play.Title();
        // The scores are added out of order; fewer deaths rank first, so fast (0, 20 s) and slow
        // (0, 50 s) come before died (1, 10 s) despite its faster time.
        HighScoreTable.AddHighScore("slow", 0, 50);
        HighScoreTable.AddHighScore("died", 1, 10);
        HighScoreTable.AddHighScore("fast", 0, 20);
        // Restart keeps this save folder, so the order checked below comes from reading the file
        // back.
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "highscores.bsd")));
        Play.Restart();
        Assert.Equal(new[] { "fast", "slow", "died" }, HighScoreTable.GetHighScores().Select(e => e.name));
    }

    [Fact]
    public void Leaderboard_TableListsARowPerEntryAndTheTitleShowsTheBest()
    {
        Play.Title();
        HighScoreTable.AddHighScore("Ann", 1, 125.4321f);
        HighScoreTable.AddHighScore("Bo", 0, 61.5f);
        // One step lets the title screen redraw with the new best entry.
        Play.Do("wait 1");
        // 61.5 s shows as 1:01.500 and 125.4321 s as 2:05.432, with three digits of milliseconds.
        Assert.Contains("Best: 1:01.500 with 0 deaths (Bo)", Program.Screen());
        Play.Do("press Return");
        Assert.Contains("Bo\n0\n1:01.500\nAnn\n1\n2:05.432\n", Program.Screen());
        // In the order they appear in Host.objects, the rows sit at y -80 and -140, 60 units
        // apart.
        RectTransform[] rows = Host.objects.Where(go => go.name == "Row(Clone)").Select(go => go.GetComponent<RectTransform>()).ToArray();
        Assert.Equal(new[] { -80f, -140f }, rows.Select(r => r.anchoredPosition.y));
    }

    [Fact]
    public void SceneExits_KeysAndTriggersLoadTheirScenes()
    {
        Play.Level();
        Play.Do("press Escape");
        Assert.Equal("TitleScreen", Host.scene);
        // In the map scene, Escape returns to the title rather than quitting.
        Play.Do("press Space", "press Escape");
        Assert.Equal("TitleScreen", Host.scene);
        // From the level, an up-left walk leads to the map; from the map, Space and an up-right
        // walk lead to the ending.
        Play.Do("press Space", "press Space", "move -1 1 80");
        Assert.Equal("MapScene", Host.scene);
        Play.Do("press Space", "move 1 1 80");
        Assert.Equal("EndingScene", Host.scene);
        Play.Do("press Space");
        Assert.Equal("TitleScreen", Host.scene);
        // Escape from the table only goes back to the title, while Escape from the ending quits.
        Play.Do("press Return", "press Escape", "press Space", "press Space", "move 1 1 80", "press Escape");
        Assert.True(Host.quitRequested);
    }

    [Fact]
    public void Music_OneMusicObjectKeepsPlayingAndChangesSongWithTheScene()
    {
        Play.Title();
        // Stopping the song first shows that the later scene loads start it playing again.
        MusicPlayer.StopSong();
        Play.Do("press Return", "press Escape");
        AudioSource music = Play.Get<AudioSource>("Music");
        Assert.True(music.isPlaying);
        Play.Do("press Space", "press Space");
        // Loading the level leaves a single Music object, with the same AudioSource now on the
        // level's song.
        Assert.Single(Host.objects, go => go.name == "Music");
        Assert.Same(music, Play.Get<AudioSource>("Music"));
        Assert.Equal("LevelSong", music.clip.name);
        Assert.True(music.isPlaying);
        // Half a second of each fade, 25 steps, is expected to leave the volume at 0.5.
        MusicPlayer.FadeOutSong();
        Play.Do("wait 25");
        Assert.Equal(0.5f, music.volume, 2);
        MusicPlayer.FadeInSong();
        Play.Do("wait 25");
        Assert.Equal(0.5f, music.volume, 2);
        // After a few steps the volume matches the value set, exactly.
        MusicPlayer.SetSongVolume(0.3f);
        Play.Do("wait 5");
        Assert.Equal(0.3f, music.volume);
    }

    [Fact]
    public void Animation_FacingSpeedAndIdleFollowHowThePlayerMoved()
    {
        Play.Level();
        Animator animator = Play.Get<Animator>("Player");
        // Direction is 2 for up, 3 for left, 4 for down and 1 for right, and Speed while walking
        // is about 3/7.
        Play.Do("move 0 1 10");
        Assert.Equal(2, animator.GetInteger("Direction"));
        Assert.False(animator.GetBool("Idle"));
        Assert.Equal(3 / 7f, animator.GetFloat("Speed"), 1);
        Play.Do("move -1 0 10");
        Assert.Equal(3, animator.GetInteger("Direction"));
        Play.Do("move 0 -1 10");
        Assert.Equal(4, animator.GetInteger("Direction"));
        Play.Do("move 1 0 10");
        Assert.Equal(1, animator.GetInteger("Direction"));
        // After 30 still steps Idle is set, Direction keeps the last heading and Speed drops to
        // 0.25.
        Play.Do("wait 30");
        Assert.Equal(1, animator.GetInteger("Direction"));
        Assert.True(animator.GetBool("Idle"));
        Assert.Equal(0.25f, animator.GetFloat("Speed"));
    }

    [Fact]
    public void Camera_StaysCentredOnThePlayer()
    {
        Play.Level();
        // The camera takes the player's x and y and keeps its own z of -20.
        Play.Do("move 1 1 20");
        Vector3 player = Play.Find("Player").transform.position;
        Assert.Equal(new Vector3(player.x, player.y, -20), Play.Find("Camera").transform.position);
    }

    [Fact]
    public void Decor_DrawsAboveThePlayerInsideItsAreaAndBackWhenTheyLeave()
    {
        Play.Level();
        SpriteRenderer tree = Play.Get<SpriteRenderer>("Tree");
        // 40 steps at 3 units per second is 2.4 units, inside the tree's area, where it draws
        // above the player with order 2; another 2.4 units takes the player out, and the order
        // returns to 0.
        Play.Do("move 1 0 40");
        Assert.Equal(2, tree.sortingOrder);
        Play.Do("move 1 0 40");
        Assert.Equal(0, tree.sortingOrder);
    }
}
