using UnityEngine;

/// Creates a screen flash on collision.
public class ScreenFlashNotifier : MonoBehaviour
{
    private void OnCollisionEnter(Collision c)
    {
        // The flash is looked up on every collision. It must exist in the scene when a hit occurs.
        var flash = FindObjectOfType<ScreenFlash>();
        flash.Flash();
    }
}
