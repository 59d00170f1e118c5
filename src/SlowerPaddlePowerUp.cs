using Core.Effects;
using UnityEngine;

/// PowerUp to decrease the movement speed of the colliding paddle.
public class SlowerPaddlePowerUp : PowerUpBase
{
    protected override void OnPickup(Collider other)
    {
        base.OnPickup(other);

        var paddle = other.GetComponentInParent<Paddle>();
        if (!paddle) return;

        // Negative change. The faster power-up passes +10 through the same effect.
        var speedChange = new PaddleSpeedChangeEffect(paddle, -7f);
        speedChange.Enable();
    }
}
