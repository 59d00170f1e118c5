using System.Linq;
using Core.Effects;

/// PowerUp to increase the size of the ball.
public class BigBallPowerUp : PowerUpBase
{
    protected override void OnPickup(UnityEngine.Collider other)
    {
        // Base schedules Destroy, which takes effect at frame end, so the code below still runs.
        base.OnPickup(other);

        // crazy ball takes priority over this effect
        if (GameManager.Instance.Game.Players.Any(e => e.crazy))
        {
            return;
        }

		foreach (var ball in GameManager.ListOfBalls)
        {
            new BigBallEffect(ball).Enable();
        }
    }
}
