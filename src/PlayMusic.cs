using UnityEngine;

/// Class that introduces values to manage Sound level on the game.
[RequireComponent(typeof(AudioSource))]
public class PlayMusic : MonoBehaviour
{
    public AudioClip BackgroundMusic;

    private AudioSource _localAudio;

    // Initialize local audio and execute background music
    void Start()
    {
        _localAudio = GetComponent<AudioSource>();
        _localAudio.loop = true;
        _localAudio.clip = BackgroundMusic;
        _localAudio.Play();
    }

    private void Update()
    {
        // Pitch follows timeScale: 0.5 plays at half pitch, and a pause at 0 gives pitch 0.
        _localAudio.pitch = Time.timeScale;
    }
}
