using Core.Effects;
using UnityEngine;

/// PowerUp to increase the movement speed of the colliding paddle.
public class FasterPaddlePowerUp : PowerUpBase
{
    protected override void OnPickup(Collider other)
    {
        base.OnPickup(other);

        var paddle = other.GetComponentInParent<Paddle>();
        if (!paddle) return;

        // Positive change. The slower power-up passes -7 through the same effect.
        var speedChange = new PaddleSpeedChangeEffect(paddle, 10f);
        speedChange.Enable();
    }
}
