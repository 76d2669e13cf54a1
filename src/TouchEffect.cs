/*
 * On each left-click, moves the effect to the cursor's world point and restarts its particles from
 * empty.
 */
using UnityEngine;

public class TouchEffect : MonoBehaviour {
	public Camera camera;
	public GameObject effect;

	void Update(){
		if (Input.GetMouseButtonDown (0)) {

			effect.transform.position = camera.ScreenToWorldPoint (Input.mousePosition);
			EffectParticle();

		}
	}

	void EffectParticle(){
		effect.GetComponent<ParticleSystem> ().Clear();
		effect.GetComponent<ParticleSystem> ().Play();
	}
}
