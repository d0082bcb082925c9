using UnityEngine;

/// <summary>
/// Plays the game's one-shot sounds.
/// </summary>
public class AudioPlayer : MonoBehaviour {
	public static AudioPlayer Instance;
	public AudioSource audioSource;

	private void Awake() {
		Instance = this;
	}

	public void PlaySound(AudioClip clip){
		audioSource.PlayOneShot(clip);
	}
}
