using UnityEngine;


/// <summary>
/// SEを再生する
/// </summary>
public class AnimationSoundPlay : MonoBehaviour {

	public AudioSource playSound;

	/// <summary>
	/// Multiplies the source's own volume by the global SE volume, then plays it.
	/// </summary>
	public void SoundPlay () {
		playSound.volume = playSound.volume * GlobalObject.gSEVolume;
		playSound.Play();
	}

}
