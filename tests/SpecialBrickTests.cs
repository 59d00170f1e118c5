/*
 * Checks timed brick behaviour: a blast brick switches a field on and off, holding balls while it
 * is on and throwing them on release, and other bricks sink, rise or turn on fixed schedules.
 */
using Core;
using UnityEngine;
using Xunit;

public class SpecialBrickTests : EngineTest
{
    [Fact]
    public void BlastFieldHoldsBallsAndThrowsThemAwayFromTheirLastPaddle()
    {
        var stage = LoadStage(Mode.Objective.BeatPlayer, 2);
        var brick = new GameObject("Blast", typeof(Collider), typeof(BlastBrick));
        brick.transform.position = new Vector3(0, 0, -4);
        var field = brick.GetComponentInChildren<BlastField>(true).gameObject;
        var ball = TheBall();
        var body = ball.GetComponent<Rigidbody>();
        void Until(bool on)
        {
            for (var i = 0; i < 300 && field.activeSelf != on; i++)
            {
                Frames(1, stage);
            }
        }
        // The field turns on about 2 seconds in, and the brick's collider is off while it is on.
        Until(true);
        Assert.InRange(Time.time, 2f, 2.1f);
        Assert.False(brick.GetComponent<Collider>().enabled);
        Stage.Trigger(ball.gameObject, field);
        stage.Paddles[0].TriggerAction();
        Frames(1, stage);
        ball.ChangeParticle(3);
        // With particle 3 the field lets the ball go on; with particle 9 it holds the ball
        // kinematic and draws it to the field's z of -4.
        Stage.Trigger(ball.gameObject, field);
        Assert.False(body.isKinematic);
        ball.ChangeParticle(9);
        Stage.Trigger(ball.gameObject, field);
        Assert.True(body.isKinematic);
        Frames(60, stage);
        Assert.Equal(-4f, ball.transform.position.z, 1);

        Until(false);
        // At about 6 seconds the field turns off, the collider returns, and the ball is thrown at
        // speed 13 toward negative z.
        Assert.InRange(Time.time, 6f, 6.1f);
        Assert.True(brick.GetComponent<Collider>().enabled);
        Assert.False(body.isKinematic);
        Assert.InRange(body.velocity.z, -13f, -12.9f);
        Assert.InRange(ball.transform.position.z, -4.6f, -4.4f);
        Until(true);
        Stage.Trigger(ball.gameObject, field);
        Stage.Hit(ball.gameObject, stage.Paddles[1].gameObject);
        Until(false);
        // Once player 2's paddle was the last to hit, the throw goes toward positive z instead.
        Assert.InRange(body.velocity.z, 12.9f, 13f);
        Assert.InRange(ball.transform.position.z, -3.6f, -3.4f);
    }

    [Fact]
    public void CollapsingBrickSinksWithoutColliderAndRisesAndRotatingBrickTurns()
    {
        var collapse = new GameObject("Collapse", typeof(Collider), typeof(Collapse));
        var rotating = new GameObject("Rotating", typeof(RotatingBrick)).transform;
        Frames(140);
        // The rotating brick stays still for 140 frames and has made a quarter turn about y by
        // frame 240.
        Assert.Equal(Quaternion.identity, rotating.rotation);
        Frames(100);
        Assert.Equal(0.7071f, Mathf.Abs(rotating.rotation.y), 3);
        Assert.InRange(collapse.transform.position.y, -0.7f, -0.4f);
        Assert.True(collapse.GetComponent<Collider>().enabled);
        Frames(20);
        Assert.Equal(-1f, collapse.transform.position.y);
        // The collapsing brick is at -1 with its collider off by frame 260, and back at 0 with its
        // collider on by frame 510.
        Assert.False(collapse.GetComponent<Collider>().enabled);
        Frames(250);
        Assert.Equal(0f, collapse.transform.position.y);
        Assert.True(collapse.GetComponent<Collider>().enabled);
    }
}
