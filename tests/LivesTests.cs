/*
 * Checks lives: a ball through a bottom trigger costs its player a life and resets the paddle,
 * until none are left and the stage ends. Lose triggers the given bottom and runs two frames so
 * the loss is processed.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LivesTests : EngineTest
{
    private static void Lose(Stage stage, int bottom = 0)
    {
        Stage.Trigger(TheBall().gameObject, stage.Bottoms[bottom]);
        Frames(2, stage);
    }

    private static string Text(int player) => GameObject.Find("Lives P" + player).GetComponent<Text>().text;

    [Fact]
    public void BallThroughBottomCostsALifeUntilFailed()
    {
        var stage = LoadStage();
        var paddle = stage.Paddles[0];
        var player = paddle.Player;
        StageEndArgs finished = null;
        GameManager.OnStageFinished += (gm, e) => finished = e;
        paddle.TriggerAction();
        var extra = Object.Instantiate(stage.Manager.ballPrefab);
        paddle.Move(1f);
        new Core.Effects.BarrierEffect(paddle).Enable();
        Frames(1, stage);
        Stage.Trigger(extra, stage.Bottoms[0]);
        // An extra ball leaving while another is still in play costs no life.
        Assert.Equal(3, player.Lives);
        Lose(stage);
        Assert.Equal(2, player.Lives);
        // A lost life recentres the paddle, clears its effects and barrier, and puts the ball back
        // on it.
        Assert.Equal(0f, paddle.transform.position.x);
        Assert.Empty(paddle.Effects.ToArray());
        Assert.False(paddle.Barrier.activeSelf);
        Assert.Equal(paddle.transform, TheBall().transform.parent);
        Assert.Equal("Lives: 2", Text(1));

        Lose(stage);
        Lose(stage);
        // The third loss fails the stage, reports a loss, removes every ball and unlocks no stage.
        Assert.Equal(GameState.Failed, stage.Manager.currentState);
        Assert.False(finished.winned);
        Assert.Empty(GameManager.ListOfBalls);
        Assert.Equal("Lives: 0", Text(1));
        Assert.Equal(0, SaveManager.Get("unlockedStages", 0));
    }

    [Fact]
    public void VersusLivesAndWinForTheOther()
    {
        var stage = LoadStage(Mode.Objective.BeatPlayer, 2);
        var p2 = stage.Paddles[1];
        StageEndArgs finished = null;
        GameManager.OnStageFinished += (gm, e) => finished = e;
        Assert.Equal("P1 Lives: 3", Text(1));
        // In versus, bottom 1 belongs to player 2, whose paddle then gets the ball and launches it
        // toward negative z.
        Lose(stage, 1);
        Assert.Equal(2, p2.Player.Lives);
        Assert.Equal(3, stage.Paddles[0].Player.Lives);
        Assert.Equal("P2 Lives: 2", Text(2));
        Assert.Equal(p2.transform, TheBall().transform.parent);
        p2.TriggerAction();
        Assert.Equal(-1f, TheBall().GetComponent<Rigidbody>().velocity.z);

        // A collision with the bottom costs a life too, not only a trigger.
        Stage.Hit(TheBall().gameObject, stage.Bottoms[1]);
        Frames(2, stage);
        Assert.Equal(1, p2.Player.Lives);
        Lose(stage, 1);
        // Player 2's last life ends the stage as Completed and won, and counts one versus game.
        Assert.Equal(GameState.Completed, stage.Manager.currentState);
        Assert.True(finished.winned);
        Assert.Equal(1, SaveManager.Get("VersusPlayed", 0));
    }
}
