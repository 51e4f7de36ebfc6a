/*
 * Starts the assigned particle system whenever ParticlePlay is called.
 */
using UnityEngine;


/// <summary>
/// パーティクルを再生する
/// </summary>
public class UIParticlePlay : MonoBehaviour {

	public ParticleSystem par;

	public void ParticlePlay () {
        par.Play();
    }
}
