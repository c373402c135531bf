/*
 * Gives this body an impact sound from AudioCentre, picked by its slab, cube or pod flag. Slabs
 * and cubes play it on collision, louder for faster hits, then ignore further hits until four
 * fixed steps pass.
 */
using UnityEngine;
using System.Collections;

public class SoundCollision : MonoBehaviour {

	public bool slab;
	public bool cube;
	public bool pod;
	public AudioCentre AudioManager;
	public float Convertation_force;
	public float Max_force;
	bool play;
	[Header("ForOther")]
	public PlatformControl ForPods;

	// Use this for initialization
	void Start () {
		if (slab){
			GetComponent<AudioSource>().clip = AudioManager.ReturnAudioClip(6);
		}
		if (cube){
			GetComponent<AudioSource>().clip = AudioManager.ReturnAudioClip(9);
		}
		// If several flags are set, the later assignment wins, so pod overrides cube and slab.
		if (pod){
			GetComponent<AudioSource>().clip = AudioManager.ReturnAudioClip(10);
			GetComponent<AudioSource>().pitch = Random.Range(0.8f, 1.2f);
		}
	}

	void OnCollisionEnter(Collision other){
		if (slab || cube){
			if (!play){
				play = true;
				float force = Mathf.Abs(GetComponent<Rigidbody>().velocity.x) +
					Mathf.Abs(GetComponent<Rigidbody>().velocity.y) +
						Mathf.Abs(GetComponent<Rigidbody>().velocity.z);

					GetComponent<AudioSource>().pitch = Random.Range(0.5f, 1.5f);
					// For example, force 6 with Max_force 12 and Convertation_force 1 gives volume
					// 0.5.
					GetComponent<AudioSource>().volume = force / Max_force * Convertation_force;
					GetComponent<AudioSource>().Play();
					StartCoroutine(Await());
			}
		}
	}

	IEnumerator Await(){
		yield return new WaitForFixedUpdate();
		yield return new WaitForFixedUpdate();
		yield return new WaitForFixedUpdate();
		yield return new WaitForFixedUpdate();
		play = false;
	}
}
