using UnityEngine;


/// <summary>
/// SEを再生する
/// </summary>
public class AnimationSoundPlay : MonoBehaviour {

	public AudioSource playSound;

	// The source's own volume, taken at the first play, so the SE volume is applied to it only once.
	private float baseVolume = -1f;

	/// <summary>
	/// Multiplies the source's own volume by the global SE volume, then plays it.
	/// </summary>
	public void SoundPlay () {
		if (baseVolume < 0f) baseVolume = playSound.volume;
		playSound.volume = baseVolume * GlobalObject.gSEVolume;
		playSound.Play();
	}

}
