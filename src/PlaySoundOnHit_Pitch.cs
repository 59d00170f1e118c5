using UnityEngine;

/// Class that introduces values to manage pitch on the game.
[RequireComponent(typeof(AudioSource))]
public class PlaySoundOnHit_Pitch : MonoBehaviour
{
    public AudioClip Sound;

    /// <summary>
    /// Static, so every instance shares one rising pitch across all hits in the scene.
    /// </summary>
    public static float pitch = 1f;

    // Defines a pitch to play a sound
    public float PitchStep = 0.05f;

    public float MaxPitch = 1.3f;

    void OnCollisionEnter(Collision c)
    {
        var src = GetComponent<AudioSource>();

        // Each hit raises the pitch by PitchStep, giving 1.05, 1.10 and so on. Once it exceeds
        // MaxPitch it drops back to 1.
        pitch += PitchStep;
        if (pitch > MaxPitch)
        {
            pitch = 1f;
        }

        src.pitch = pitch;
        src.PlayOneShot(Sound);
    }
}
