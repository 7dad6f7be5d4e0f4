/*
 * Puts the attached particle system on the Items sorting layer just behind order zero, and lets
 * callers switch its emission on and off.
 */
using UnityEngine;

public class ItemParticles : MonoBehaviour {
	private Renderer particles;
	private ParticleSystem emitter;
	
	void Awake() {
		particles = GetComponent<ParticleSystem>().GetComponent<Renderer>();
		emitter = GetComponent<ParticleSystem>();
	}
	
	void Start () {
		particles.sortingLayerName = "Items";
		particles.sortingOrder = -1;
	}
	public void Enable() {
		emitter.enableEmission = true;
	}
	public void Disable() {
		emitter.enableEmission = false;
	}
}
