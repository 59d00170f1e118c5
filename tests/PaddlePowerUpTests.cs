/*
 * Checks paddle power-ups picked up through triggers. Speed, size, glue, force field and barrier
 * each apply at once and wear off on their own timers. Overlapping pickups last until the later
 * one ends, and an extra life raises the lives count and may unlock an achievement.
 */
using UnityEngine;
using Xunit;

public class PaddlePowerUpTests : EngineTest
{
    [Fact]
    public void PaddlePowerUpsApplyAndWearOff()
    {
        var stage = LoadStage();
        var paddle = stage.Paddles[0];
        foreach (var p in new[] { "FasterPaddlePowerUp", "SlowerPaddlePowerUp", "ChangeSize", "GluePowerUp", "ForceFieldPowerUp", "BottomSafe" })
        {
            PickUp("Normal/" + p, paddle);
        }
        // Faster and slower together leave speed at 23, and size grows from 2 to 3.
        Assert.Equal(23f, paddle.Speed);
        Assert.Equal(3f, paddle.Size);
        Assert.True(paddle.GlueEffect.activeSelf && paddle.ForceFieldEffect.activeSelf && paddle.Barrier.activeSelf);

        var ball = TheBall();
        paddle.TriggerAction();
        Frames(1, stage);
        Stage.Hit(ball.gameObject, paddle.gameObject);
        Frames(5, stage);
        // Glue holds the ball on the paddle with zero velocity until the next action releases it.
        Assert.Equal(paddle.transform, ball.transform.parent);
        Assert.Equal(Vector3.zero, ball.GetComponent<Rigidbody>().velocity);
        paddle.TriggerAction();
        Frames(1, stage);
        Assert.Null(ball.transform.parent);
        Assert.True(ball.GetComponent<Rigidbody>().velocity.z > 12f);
        // Removing the ball leaves only the effect timers running.
        Object.Destroy(ball.gameObject);

        Frames(500);
        // After 500 frames glue and barrier are gone while the force field and speed change
        // remain; the force field ends within 100 more frames, and speed and size return to 20 and
        // 2 after 150 more.
        Assert.False(paddle.GlueEffect.activeSelf || paddle.Barrier.activeSelf);
        Assert.True(paddle.ForceFieldEffect.activeSelf);
        Assert.Equal(23f, paddle.Speed);
        Frames(100);
        Assert.False(paddle.ForceFieldEffect.activeSelf);
        Assert.Equal(3f, paddle.Size);
        Frames(150);
        Assert.Equal(20f, paddle.Speed);
        Assert.Equal(2f, paddle.Size);
        Assert.Empty(paddle.Effects.effects);
    }

    [Fact]
    public void OverlappingBarrierAndGlueLastUntilTheLastEnds()
    {
        var paddle = LoadStage().Paddles[0];
        PickUp("Normal/BottomSafe", paddle);
        PickUp("Normal/GluePowerUp", paddle);
        Frames(250);
        PickUp("Normal/BottomSafe", paddle);
        PickUp("Normal/GluePowerUp", paddle);
        // The second pair, picked up 250 frames later, keeps both effects on at frame 510, and
        // both end by frame 760.
        Frames(260);
        Assert.True(paddle.Barrier.activeSelf && paddle.GlueEffect.activeSelf);
        Frames(250);
        Assert.False(paddle.Barrier.activeSelf || paddle.GlueEffect.activeSelf);
    }

    [Fact]
    public void ExtraLifeCountsAndUnlocksLives5OutsideEndurance()
    {
        var paddle = LoadStage().Paddles[0];
        var variables = Object.FindObjectOfType<VariableHolder>();
        PickUp("Normal/ExtraLife", paddle);
        Assert.Equal(4, paddle.Player.Lives);
        // Each extra life also raises EnduranceLives; with endurance set to 1 the achievement
        // stays locked, and it unlocks only when a pickup reaches 5 lives outside endurance.
        Assert.Equal(4, variables.EnduranceLives);
        variables.endurance = 1;
        PickUp("Normal/ExtraLife", paddle);
        Assert.False(AchievementsManager.Instance.Lives5);
        paddle.Player.Lives = 4;
        variables.endurance = 0;
        PickUp("Normal/ExtraLife", paddle);
        Assert.Equal(5, variables.EnduranceLives);
        Assert.True(AchievementsManager.Instance.Lives5);
        Steamworks.SteamUserStats.GetAchievement("5lives", out var reported);
        Assert.True(reported);
    }
}
