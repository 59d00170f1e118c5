/*
 * Tests the paddle's super weapons. A picked-up rocket destroys a 3-hp brick and reports the
 * rocketfired achievement. The second player's blaster takes one hit per shot and runs out after
 * ten shots without that achievement.
 */
using Core;
using UnityEngine;
using Xunit;

public class WeaponTests : EngineTest
{
    [Fact]
    public void RocketFiresOnceDestroysTheBrickAndUnlocksRocketFired()
    {
        var stage = LoadStage();
        var paddle = stage.Paddles[0];
        var brick = stage.Bricks[1];
        brick.Hp = 3;
        PickUp("Super/RocketPowerup", paddle);
        Assert.True(paddle.RocketEffect.activeSelf);
        paddle.TriggerAction();
        Object.Destroy(TheBall().gameObject);
        Frames(1, stage);
        Assert.Empty(Object.FindObjectsOfType<Missile>());

        // The second action spends the rocket and turns its effect off at once. Forty frames then
        // let it destroy the brick despite its 3 hp.
        paddle.transform.position = new Vector3(-2, 0, -10);
        paddle.TriggerAction();
        Assert.False(paddle.RocketEffect.activeSelf);
        Frames(40, stage);
        Assert.True(brick.IsDestroyed);
        Assert.Empty(Object.FindObjectsOfType<Missile>());
        Assert.True(AchievementsManager.Instance.RocketFired);
        Steamworks.SteamUserStats.GetAchievement("rocketfired", out var reported);
        Assert.True(reported);
        // With the rocket spent, a third action creates no missile.
        paddle.TriggerAction();
        Assert.Empty(Object.FindObjectsOfType<Missile>());
    }

    [Fact]
    public void SecondPlayersBlasterShootsBackOneHitEachUntilItsAmmoEnds()
    {
        var stage = LoadStage(Mode.Objective.BeatPlayer, 2);
        var paddle = stage.Paddles[1];
        var brick = stage.Bricks[1];
        brick.Hp = 3;
        var shots = 0;
        Weapon.Shooted += w => shots++;
        paddle.transform.position = new Vector3(-2, 0, 10);
        PickUp("Super/BlasterPowerup", paddle);
        Assert.True(paddle.BlasterEffect.activeSelf);
        paddle.TriggerAction();
        Frames(20, stage);
        Assert.Equal(2, brick.Hp);
        // Counting the first action, twelve actions raise Shooted only ten times, after which the
        // blaster effect is off.
        for (var i = 0; i < 11; i++)
        {
            paddle.TriggerAction();
        }
        Assert.Equal(10, shots);
        Assert.False(paddle.BlasterEffect.activeSelf);
        Assert.False(AchievementsManager.Instance.RocketFired);
    }
}
