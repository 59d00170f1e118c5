using Core.Effects;
using UnityEngine;

/// PowerUp to create a barrier below the colliding paddle.
public class BottomSafe : PowerUpBase
{
    protected override void OnPickup(Collider other)
    {
        base.OnPickup(other);

        // The paddle is searched from the collider upward. If none is found, the power-up just
        // disappears.
        var paddle = other.GetComponentInParent<Paddle>();
        if (!paddle) return;

        var barrierEffect = new BarrierEffect(paddle);
        barrierEffect.Enable();
    }
}
