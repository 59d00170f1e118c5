using Core.Effects;
using UnityEngine;

/// PowerUp to introduce the Glue effect to the colliding paddle.
public class GluePowerUp : PowerUpBase
{
    protected override void OnPickup(Collider other)
    {
        base.OnPickup(other);

        // The paddle is searched upward. With no paddle, the pickup is only destroyed.
        var paddle = other.GetComponentInParent<Paddle>();
        if (!paddle) return;

        var glue = new GlueEffect(paddle);
        glue.Enable();
    }
}
