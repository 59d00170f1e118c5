/*
 * Plays scenes through the Play helper, then checks that achievements unlock in the shared
 * AchievementsManager, in Steam stats and in saved ints. Play either clears every brick or loses
 * the last life. The second test checks that which flags unlock depends on the scene, the stage
 * number and the mode.
 */
using Core;
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class AchievementTests : EngineTest
{
    /// <summary>
    /// True only when the stat lookup succeeds and also reports the achievement as achieved.
    /// </summary>
    private static bool Steam(string name) => SteamUserStats.GetAchievement(name, out var done) && done;

    /// <summary>
    /// Registers a builder for the scene name, loads it, sets the stage number and pong flag, and
    /// steps once. It then either clears the stage or loses its last life, and steps again so the
    /// outcome is handled.
    /// </summary>
    private static void Play(string scene, int number, bool won = true, Mode.Objective objective = default, bool pong = false)
    {
        Engine.RegisterScene(scene, () => Stage.Build(objective));
        SceneManager.LoadScene(scene);
        var s = Stage.Current;
        s.Manager.stage = number;
        s.Manager.Mode.pong = pong;
        s.Step();
        // A brick may need several Destroy calls before IsDestroyed turns true, so each brick is
        // hit until it reports destroyed.
        if (won) foreach (var b in s.Bricks) while (!b.IsDestroyed) b.Destroy(null);
        else
        {
            // With one life left, the ball touching the first bottom trigger gives the Failed
            // state that the second test asserts.
            s.Manager.Game.Players[0].Lives = 1;
            Stage.Trigger(TheBall().gameObject, s.Bottoms[0]);
        }
        s.Step();
    }

    [Fact]
    public void WonStageUnlocksAndSaves()
    {
        // The saved Crazy value is set before play; the asserts expect the manager to report it
        // and the save to still hold 1.
        SaveManager.SetInt("Crazy", 1);
        Play("Stage1", 1);
        var a = AchievementsManager.Instance;
        Assert.True(a.Crazy);
        Assert.True(a.Level1);
        Assert.True(Steam("1stage"));
        Assert.Equal(1, SaveManager.GetInt("Level1"));
        Assert.Equal(1, SaveManager.GetInt("Crazy"));
    }

    [Fact]
    public void UnlocksFollowSceneNumberAndMode()
    {
        Play("Stage1", 1, won: false);
        var a = AchievementsManager.Instance;
        Assert.Equal(GameState.Failed, Stage.Current.Manager.currentState);
        // A lost Stage1 and a won WinterStage at number 30 must leave Level1, Level30, AllWinter
        // and AllNeon all unset.
        Play("WinterStage", 30);
        Assert.False(a.Level1 || a.Level30 || a.AllWinter || a.AllNeon);

        Play("WinterStage", 1);
        Play("NeonStage", 30);
        Play("WinterStage", 50);
        // Only this run uses the DestroyShapes objective and pong, which the final asserts tie to
        // CollectorPlayed and PongPlayed.
        Play("NeonStage", 60, objective: Mode.Objective.DestroyShapes, pong: true);

        Assert.Same(a, AchievementsManager.Instance);
        Assert.True(a.Winter1 && a.AllNeon && a.AllWinter && a.Level60 && a.CollectorPlayed && a.PongPlayed);
        // Steam names differ from the property names; for example Level60 is looked up as
        // 60stages.
        Assert.All(new[] { "Winter1", "AllNeon", "AllWinter", "60stages", "collectorplayed", "pongplayed" }, n => Assert.True(Steam(n), n));
    }
}
