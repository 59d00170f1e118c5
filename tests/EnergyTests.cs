/*
 * Checks the energy meter that fills from ball hits and, once full, lets a paddle's action turn
 * its player crazy: a faster ball with particles, a barrier and an achievement, until a timer ends
 * it. The second test checks the game state gate and what versus mode changes.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EnergyTests : EngineTest
{
    [Fact]
    public void FullEnergyTurnsTheBallCrazyWithBarriersUntilItsTimeEnds()
    {
        var stage = LoadStage();
        var paddle = stage.Paddles[0];
        var player = paddle.Player;
        var bar = GameObject.Find("Energy P1").GetComponent<Image>();
        paddle.TriggerAction();
        var ball = TheBall().gameObject;
        for (var i = 0; i < 10; i++)
        {
            Stage.Hit(ball, stage.Bricks[5].gameObject);
        }
        Frames(1, stage);
        // Ten brick hits fill half the bar.
        Assert.Equal(0.5f, bar.fillAmount);
        for (var i = 0; i < 15; i++)
        {
            Stage.Hit(ball, paddle.gameObject);
        }
        Frames(1, stage);
        // Paddle hits top it up to the maximum, which turns the bar yellow and adds one child
        // under it.
        Assert.Equal(Player.MaxEnergy, player.CurrentEnergy);
        Assert.Equal(Color.yellow, bar.color);
        Assert.Equal(1, bar.transform.childCount);

        paddle.TriggerAction();
        Assert.True(player.crazy);
        // Triggering with a full meter raises the ball speed to 55 and also reports the Crazy
        // achievement to Steam.
        Assert.Equal(55f, TheBall().speed);
        Assert.True(TheBall().particlesCrazy.activeSelf);
        Assert.True(paddle.Barrier.activeSelf);
        Assert.True(AchievementsManager.Instance.Crazy);
        Steamworks.SteamUserStats.GetAchievement("Crazy", out var reported);
        Assert.True(reported);
        Stage.Hit(ball, paddle.gameObject);
        Frames(1, stage);
        // The next hit drains the meter to 0 and removes the bar's child.
        Assert.Equal(0, player.CurrentEnergy);
        Assert.Equal(0, bar.transform.childCount);

        // Held on the paddle, as the host cannot report hits at crazy speed.
        ball.transform.SetParent(paddle.transform);
        // After 500 frames the crazy time is over: speed is back to 11, the barrier is gone, and
        // hits charge energy again.
        Frames(500, stage);
        Assert.False(player.crazy);
        Assert.Equal(11f, TheBall().speed);
        Assert.False(paddle.Barrier.activeSelf);
        Stage.Hit(ball, paddle.gameObject);
        Assert.Equal(1, player.CurrentEnergy);
    }

    [Fact]
    public void CrazyNeedsPlayingAndInVersusUnlocksNothing()
    {
        var stage = LoadStage(Mode.Objective.BeatPlayer, 2);
        var paddle = stage.Paddles[0];
        var player = paddle.Player;
        paddle.TriggerAction();
        player.CurrentEnergy = Player.MaxEnergy;
        stage.Manager.currentState = GameState.Completed;
        // With the stage Completed a full meter does nothing; only the Playing state lets it turn
        // crazy.
        paddle.TriggerAction();
        Assert.False(player.crazy);
        stage.Manager.currentState = GameState.Playing;
        paddle.TriggerAction();
        Assert.True(player.crazy);
        // In versus no achievement is set, and only the triggering player's paddle gets a barrier.
        Assert.False(AchievementsManager.Instance.Crazy);
        Assert.True(paddle.Barrier.activeSelf);
        Assert.False(stage.Paddles[1].Barrier.activeSelf);
    }
}
