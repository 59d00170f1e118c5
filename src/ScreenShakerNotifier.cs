/*
 * Kicks the scene's screen shaker by each collision's relative velocity; the shaker is located
 * once at start.
 */
using UnityEngine;

/// Shakes the screen on collision.
public class ScreenShakerNotifier : MonoBehaviour
{
    private ScreenShaker shaker;

    private void Start()
    {
        shaker = FindObjectOfType<ScreenShaker>();
    }

    private void OnCollisionEnter(Collision c)
    {
        shaker.Shake(c.relativeVelocity);
    }
}
