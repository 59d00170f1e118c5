/*
 * Checks that a launched ball keeps speed 13 and that a paddle hit records that paddle and gives
 * its player one energy. Also checks that a straight bounce off the top wall is turned aside,
 * though the same straight hit off a paddle is not.
 */
using Core;
using UnityEngine;
using Xunit;

public class BallTests : EngineTest
{
    [Fact]
    public void LaunchedBallKeepsSpeedAndPaddleHitRecordsPaddle()
    {
        var stage = LoadStage(Mode.Objective.BeatPlayer, 2);
        var ball = TheBall();
        var rb = ball.GetComponent<Rigidbody>();
        Assert.Equal(stage.Paddles[0], ball.LastPaddle);
        stage.Paddles[0].TriggerAction();
        Frames(5, stage);
        Assert.Null(ball.transform.parent);
        Assert.Equal(13f, rb.velocity.z, 2);
        Assert.True(ball.transform.position.z > -9f);

        // Placing the ball near the far end makes the next frame hit Paddles[1], which becomes
        // LastPaddle and gains one energy, while Paddles[0] stays at zero.
        ball.transform.position = new Vector3(1.25f, 0, 9.5f);
        Frames(1, stage);
        Assert.Equal(stage.Paddles[1], ball.LastPaddle);
        Assert.Equal(1, stage.Paddles[1].Player.CurrentEnergy);
        Assert.Equal(0, stage.Paddles[0].Player.CurrentEnergy);
        // The x velocity of 5 is only seen after a further step, and total speed is back at 13
        // three frames later.
        Engine.Step();
        Assert.Equal(5f, rb.velocity.x, 3);
        Frames(3, stage);
        Assert.Equal(13f, rb.velocity.magnitude, 2);
    }

    [Fact]
    public void StraightBackAndForthBounceIsTurnedAside()
    {
        var stage = LoadStage();
        var rb = TheBall().GetComponent<Rigidbody>();
        stage.Paddles[0].TriggerAction();
        rb.velocity = new Vector3(0, 0, -13f);
        // A straight hit on the paddle keeps x at zero, but a straight bounce off the top wall
        // must turn by roughly 7 to 19 degrees either way.
        Stage.Hit(TheBall().gameObject, stage.Paddles[0].gameObject);
        Assert.Equal(0f, rb.velocity.x);
        rb.velocity = new Vector3(0, 0, 13f);
        Stage.Hit(TheBall().gameObject, GameObject.Find("Wall Top"));
        var turn = Mathf.Abs(Mathf.Atan2(rb.velocity.x, rb.velocity.z) * Mathf.Rad2Deg);
        Assert.InRange(turn, 6.9f, 19.1f);
    }
}
