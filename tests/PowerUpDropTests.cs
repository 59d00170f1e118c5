/*
 * Checks power-ups dropped from bricks under a fixed random seed: a drop falls from its brick and
 * is either picked up by a paddle under it, with one sound, or leaves through the bottom.
 */
using System.Collections.Generic;
using System.Linq;
using Core;
using UnityEngine;
using Xunit;

public class PowerUpDropTests : EngineTest
{
    [Fact]
    public void DroppedPowerUpFallsToPaddleOrOutOfBottom()
    {
        var stage = LoadStage();
        var picked = new List<PowerUpBase>();
        stage.PickedUp += (p, paddle) => picked.Add(p);
        Random.InitState(24);
        for (var i = 0; i < 3; i++) Stage.Trigger(TheBall().gameObject, stage.Bricks[i].gameObject);
        var drops = GameManager.ListOfPowerUps.ToArray();
        // With seed 24, three bricks give two drops: the first at its brick's position and the
        // second a force field.
        Assert.Equal(2, drops.Length);
        Assert.Equal(new Vector3(-6, 0, 6), drops[0].transform.position);
        Assert.IsType<ForceFieldPowerUp>(drops[1]);
        stage.Paddles[0].transform.position = new Vector3(-6, 0, -10);
        Frames(10, stage);
        // The drop falls one unit in ten frames.
        Assert.Equal(5f, drops[0].transform.position.z, 3);

        Frames(200, stage);
        Assert.Equal(new[] { drops[0] }, picked);
        var audio = stage.Manager.GetComponent<AudioSource>();
        Assert.Equal(1, audio.playCount);
        Assert.Equal(stage.Manager.powerupSound, audio.lastPlayed);
        Assert.Empty(GameManager.ListOfPowerUps);
    }

    [Fact]
    public void DropFallsTowardPlayerTwoWhenItHit()
    {
        var stage = LoadStage(Mode.Objective.BeatPlayer, 2);
        Stage.Hit(TheBall().gameObject, stage.Paddles[1].gameObject);
        Random.InitState(14);
        Stage.Trigger(TheBall().gameObject, stage.Bricks[0].gameObject);
        // After player 2's paddle hit the ball, the drop falls at a positive speed of 5.
        Assert.Equal(5f, GameManager.ListOfPowerUps.Single().DropSpeed);
    }
}
