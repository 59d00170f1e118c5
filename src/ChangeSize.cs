using Core.Effects;
using UnityEngine;

/// PowerUp to increase/decrease the size of the colliding paddle.
public class ChangeSize : PowerUpBase
{
    [SerializeField]
    private float change;

    protected override void OnPickup(Collider other)
    {
        base.OnPickup(other);

        // The paddle is searched upward. The sign of change decides growing or shrinking.
        var paddle = other.GetComponentInParent<Paddle>();
        if (!paddle) return;

        var sizeChange = new PaddleSizeChangeEffect(paddle, change);
        sizeChange.Enable();
    }
}
