/*
 * Plays an explosion on demand: Trigger logs a message, then plays the first ParticleSystem found
 * under Explosion.
 */
using UnityEngine;

public class TriggerExplosion : MonoBehaviour {

	public GameObject Explosion;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void Trigger() {

		Debug.Log ("Trigger");
		var particle = Explosion.GetComponentInChildren<ParticleSystem>();
		particle.Play();
	}
}
