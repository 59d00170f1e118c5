/*
 * Each time a collision begins, plays one randomly chosen clip from Sound through the attached
 * AudioSource.
 */
using UnityEngine;

[RequireComponent (typeof(AudioSource))]
public class PlaySoundOnHit_Simple : MonoBehaviour {
	
	public AudioClip[] Sound;
	private AudioSource audio;
	
	void Start () {
		audio = GetComponent<AudioSource>();
	}
	
	void OnCollisionEnter(Collision c) {
	// The integer Random.Range excludes its upper bound, so the index falls in 0..Length-1.
	int soundIndex = Random.Range(0, Sound.Length);		
	audio.PlayOneShot(Sound[soundIndex]);
	}
}
