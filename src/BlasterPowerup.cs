using Core;
using Core.Weapons;
using UnityEngine;

/// PowerUp to attach a blaster weapon to the colliding paddle.
public class BlasterPowerup : PowerUpBase
{
    public Missile missile;
    /// <summary>
    /// Passed to each new Blaster as its ammo count.
    /// </summary>
    public int ammmo = 10;

    protected override void OnPickup(Collider other)
    {
        base.OnPickup(other);

        // The collider may belong to a child of the paddle. With no paddle, the pickup is only
        // destroyed.
        var paddle = other.GetComponentInParent<Paddle>();
        if (!paddle) return;

        var blaster = new Blaster(paddle, missile, ammmo);
        blaster.Enable();
    }
}
