using UnityEngine;

/// <summary>
/// Plays the sound effects of Resources/Audio at the SE volume, kept on a 0 to 10 scale.
/// </summary>
public class AudioManager : SingletonMonoBehaviour<AudioManager> {
	float sevolume;
	AudioSource source;

	void Awake(){
		source = gameObject.AddComponent<AudioSource>();
	}

	public void SaveSeVolume(int volume){
		sevolume = volume / 10f;
	}

	public void PlaySE(string name){
		source.PlayOneShot(Resources.Load("Audio/" + name) as AudioClip, sevolume);
	}
}
