/*
 * When this body collides while moving faster than minForce, it marks TransEvents as no longer a
 * pyramid and breaks it into shards using the camera's ShotCentre index. CanCrash only decides
 * whether the SoundPlay coroutine also starts.
 */
using UnityEngine;

public class CollisionFullCrash : MonoBehaviour {

	public float minForce;
	public CrashFull TransEvents;
	ShotCentre pyramideIndex;
	[HideInInspector]
	public bool CanCrash = true;

	void Start () {
		pyramideIndex = GameObject.Find("Main Camera").GetComponent<ShotCentre>();
	}

	
	void OnCollisionEnter(Collision other) {
		
		// Sum of the velocity parts' sizes, so (3,-3,0) gives 6.
		float force = Mathf.Abs(GetComponent<Rigidbody>().velocity.x) + 
			Mathf.Abs(GetComponent<Rigidbody>().velocity.y) +
				Mathf.Abs(GetComponent<Rigidbody>().velocity.z);

		
		
		// A force exactly equal to minForce does not crash.
		if (force > minForce){
			TransEvents.Is_pyramide = false;
			TransEvents.CrashToShards(pyramideIndex.pyramide_index, pyramideIndex);
			if (CanCrash){
		TransEvents.BaseComponent.ListenerOf.GetComponent<CrashFull>().StartCoroutine("SoundPlay");
			}
		}
	}

}
