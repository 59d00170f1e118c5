using Core.Effects;
using UnityEngine;

/// PowerUp to give a force field to the colliding paddle.
public class ForceFieldPowerUp : PowerUpBase
{
    protected override void OnPickup(Collider other)
    {
        base.OnPickup(other);

        // The paddle is searched upward. With no paddle, the pickup is only destroyed.
        var paddle = other.GetComponentInParent<Paddle>();
        if (!paddle) return;

        var force = new ForceFieldEffect(paddle);
        force.Enable();
    }
}
