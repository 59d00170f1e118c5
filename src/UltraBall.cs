using System.Linq;
using Core.Effects;
using UnityEngine;

/// PowerUp to make the ball bigger and faster.
public class UltraBall : PowerUpBase
{
    protected override void OnPickup(Collider other)
    {
        // Base schedules Destroy at frame end, so the loop below still runs.
        base.OnPickup(other);

        // crazy ball takes priority over this effect
            if (GameManager.Instance.Game.Players.Any(e => e.crazy))
            {
                return;
            }
		foreach (var ball in GameManager.ListOfBalls)
        {
            new UltraBallEffect(ball).Enable();
        }
    }
}
