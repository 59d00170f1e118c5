/*
 * Checks how ball power-ups picked up by a paddle set the ball's scale, speed and particle
 * objects, replace one another and wear off after a number of frames. Also checks that they do
 * nothing while the player is crazy, and that an extra ball is launched from the paddle.
 */
using System.Linq;
using Core.Effects;
using UnityEngine;
using Xunit;

public class BallPowerUpTests : EngineTest
{
    [Fact]
    public void BallPowerUpsReplaceOneAnotherAndWearOff()
    {
        var paddle = LoadStage().Paddles[0];
        var ball = TheBall();
        PickUp("Normal/BigBallPowerUp", paddle);
        Assert.Equal(1.2f, ball.transform.localScale.x);
        Assert.True(ball.particlesBig.activeSelf);
        PickUp("Normal/FastBall", paddle);
        Assert.Equal(0.45f, ball.transform.localScale.x);
        Assert.Equal(24f, ball.speed);
        PickUp("Normal/SlowBall", paddle);
        Assert.Equal(7f, ball.speed);
        PickUp("Super/UltraBall", paddle);
        // After four pick-ups the ball holds exactly one effect, the ultra one, so each new
        // pick-up replaced the last.
        Assert.IsType<UltraBallEffect>(Assert.Single(ball.Effects.effects));
        Assert.Equal(1.2f, ball.transform.localScale.x);
        Assert.True(ball.particlesUltra.activeSelf);
        Assert.False(ball.particlesBig.activeSelf);

        // At 445 frames the ultra effect still keeps speed 24. Ten more frames end it, and the
        // ball is back to speed 13, scale 0.45 and normal particles.
        Frames(445);
        Assert.Equal(24f, ball.speed);
        Frames(10);
        Assert.Empty(ball.Effects.effects);
        Assert.Equal(13f, ball.speed);
        Assert.Equal(0.45f, ball.transform.localScale.x);
        Assert.True(ball.particlesNormal.activeSelf);
    }

    [Fact]
    public void NoneWhileCrazyAndExtraBallLaunches()
    {
        var stage = LoadStage();
        var paddle = stage.Paddles[0];
        var ball = TheBall();
        // While crazy, all four pick-ups leave the ball with no effects and its base speed of 13.
        paddle.Player.crazy = true;
        foreach (var p in new[] { "Normal/BigBallPowerUp", "Normal/FastBall", "Normal/SlowBall", "Super/UltraBall" })
        {
            PickUp(p, paddle);
        }
        Assert.Empty(ball.Effects.effects);
        Assert.Equal(13f, ball.speed);

        paddle.Player.crazy = false;
        PickUp("Normal/ExtraBall", paddle);
        PickUp("Normal/FastBall", paddle);
        // One frame detaches the extra ball with a z speed of 24 and LastPaddle set to the paddle,
        // while the original ball stays parented to the paddle.
        Frames(1, stage);
        var extra = GameManager.ListOfBalls.Single(b => b != ball);
        Assert.Null(extra.transform.parent);
        Assert.Equal(24f, extra.GetComponent<Rigidbody>().velocity.z, 2);
        Assert.Same(paddle, extra.LastPaddle);
        Assert.Equal(paddle.transform, ball.transform.parent);
    }
}
