using Core.Weapons;
using UnityEngine;

/// PowerUp to attach a rocket launcher weapon to the colliding paddle.
public class RocketPowerup : PowerUpBase
{
    protected override void OnPickup(Collider other)
    {
        base.OnPickup(other);

        var paddle = other.GetComponentInParent<Paddle>();
        // The paddle is searched upward. With no paddle, the pickup is only destroyed.
        if (!paddle) return;


        var rocketLauncher = new RocketLauncher(paddle);
        rocketLauncher.Enable();
    }
}
