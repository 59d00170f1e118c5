using System.Linq;
using Core.Effects;

/// PowerUp to make the ball slower.
public class SlowBall : PowerUpBase
{
    protected override void OnPickup(UnityEngine.Collider other)
    {
        // Base schedules Destroy at frame end, so the loop below still runs.
        base.OnPickup(other);

        // crazy ball takes priority over this effect
        if (GameManager.Instance.Game.Players.Any(e => e.crazy))
        {
            return;
        }

		foreach(var ball in GameManager.ListOfBalls)
        {
            new SlowBallEffect(ball).Enable();
        }

    }
}
