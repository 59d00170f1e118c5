/*
 * Adds one life to the player who owns the touched paddle and copies the new count into the object
 * tagged Variables.
 */
using UnityEngine;

/// PowerUp to increase the number of total lives of the player.
public class ExtraLife : PowerUpBase
{
    protected override void OnPickup(Collider other)
    {
        base.OnPickup(other);

        var paddle = other.GetComponentInParent<Paddle>();
        if (!paddle) return;

        paddle.Player.Lives++;
        GameObject variables = GameObject.FindGameObjectWithTag("Variables");
        variables.GetComponent<VariableHolder>().EnduranceLives = paddle.Player.Lives;
        // Checked after the increment, so a pickup at 4 lives reaches 5 and unlocks, but only
        // while endurance is 0.
        if(paddle.Player.Lives >= 5 && variables.GetComponent<VariableHolder>().endurance == 0)
        {
            AchievementsManager.Instance.UnlockAchievement(ref AchievementsManager.Instance.Lives5);
            AchievementsManager.Instance.UnlockAchievementSteam("Lives5");
        }
    }
}
