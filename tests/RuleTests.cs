/*
 * Checks the smaller rules that the job tests rest on, each test starting the game afresh through
 * Play. These cover held keys across scene loads, the high-score table's order, limit and
 * unreadable save, and a finish that misses the table. They also cover the movement dead zone,
 * thirst by distance, the vision fan's span and an off-screen enemy.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests
{
    [Fact]
    public void Menus_AHeldKeyActsOnlyInTheSceneWhereItWentDown()
    {
        Play.Title();
        // Space held for 10 steps loads the map once, and the held press doesn't act again there.
        Play.Do("press Space 10");
        Assert.Equal("MapScene", Host.scene);
        // Space held on the ending reaches the title and no further; Escape held after the table
        // returns to the title without quitting.
        Play.Do("press Space", "move 1 1 80", "press Space 10");
        Assert.Equal("TitleScreen", Host.scene);
        Play.Do("press Return", "press Escape 10");
        Assert.Equal("TitleScreen", Host.scene);
        Assert.False(Host.quitRequested);
    }

    [Fact]
    public void Table_TiesKeepTheEarlierRun_TwentyAtMost_AScoreThatNoLongerQualifiesIsRefused()
    {
        Play.Title();
        // Twenty runs with one death each and times from 10 to 29 fill the table.
        for (int i = 0; i < 20; i++)
            Assert.True(HighScoreTable.AddHighScore("run" + i, 1, 10 + i));
        // A full table refuses a time equal to its worst entry, 29, and any score with more
        // deaths.
        Assert.False(HighScoreTable.IsHighScore(1, 29));
        Assert.False(HighScoreTable.AddHighScore("late", 2, 1));
        // A tie at 12 s goes after run2, which already had 12, and run19 falls off the end.
        Assert.True(HighScoreTable.AddHighScore("tie", 1, 12));
        string[] names = HighScoreTable.GetHighScores().Select(e => e.name).ToArray();
        Assert.Equal(20, names.Length);
        Assert.Equal(new[] { "run0", "run1", "run2", "tie", "run3" }, names.Take(5));
        Assert.DoesNotContain("run19", names);
    }

    [Fact]
    public void Table_AnUnreadableFileGivesAnEmptyTable()
    {
        Play.Title();
        // Text that isn't valid JSON replaces the saved table.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "highscores.bsd"), "{ not json");
        Play.Restart();
        Assert.Empty(HighScoreTable.GetHighScores());
        Assert.Null(HighScoreTable.GetHighScoreName());
    }

    [Fact]
    public void Finish_ARunThatMissesTheTableGoesStraightToTheEnding()
    {
        Play.Level();
        // Twenty entries with no deaths in 1 s leave no place for the run below.
        for (int i = 0; i < 20; i++)
            HighScoreTable.AddHighScore("best", 0, 1);
        Play.Do(Play.SAFE_RUN);
        Assert.Equal("EndingScene", Host.scene);
        // Without a name prompt the game is never paused.
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Move_TinyInputIsIgnoredAndNothingMovesOnceTheGameIsOver()
    {
        Play.Level();
        Transform player = Play.Find("Player").transform;
        // Input this small falls inside the dead zone and doesn't move the player.
        Play.Do("move 0.04 0.02 20");
        Assert.Equal(Vector3.zero, player.position);
        // After the catch, even a full left input moves nothing.
        Play.Do(Play.CAUGHT_RUN);
        Vector3 fallen = player.position;
        Play.Do("move -1 0 20");
        Assert.Equal(fallen, player.position);
    }

    [Fact]
    public void Thirst_ByDistanceDrainsPerUnitMovedAndNotWhileStill()
    {
        Play.Level();
        Play.Find("Enemy").SetActive(false);
        HydrationController hydration = Play.Get<HydrationController>("Player");
        hydration.hydrationMode = HydrationController.Mode.Distance;
        float full = hydration.hydration;
        // Standing for 50 steps costs nothing; 50 steps down, 1 s at 3 units per second, covers 3
        // units and must cost 3.
        Play.Do("wait 50", "move 0 -1 50");
        Assert.Equal(full - 3, hydration.hydration, 2);
    }

    [Fact]
    public void GuardSight_TheFanSpansTheWholeFieldOfView()
    {
        Play.Level();
        // The guard starts facing up, 90 degrees, with a 60 degree field of view.
        Vector3[] cone = Play.Get<MeshFilter>("VisionCone").mesh.vertices;
        // Vertices 1 and 30 are the fan's edges: 90 degrees minus and plus half of the 60-degree
        // view give 60 and 120.
        Assert.Equal(60, Mathf.Atan2(cone[1].y, cone[1].x) * Mathf.Rad2Deg, 1);
        Assert.Equal(120, Mathf.Atan2(cone[30].y, cone[30].x) * Mathf.Rad2Deg, 1);
    }

    [Fact]
    public void Enemy_OffScreenStaysWhereItIs()
    {
        Play.Level();
        Transform enemy = Play.Find("Enemy").transform;
        // Placed far off screen, the enemy must not move at all in 20 steps.
        enemy.position = new Vector3(-20, 0, 0);
        Play.Do("wait 20");
        Assert.Equal(new Vector3(-20, 0, 0), enemy.position);
    }
}
