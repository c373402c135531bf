/*
 * Puts every shard back at zero local position and rotation with physics on and motion cleared,
 * then makes them kinematic again after 5 seconds so they stop moving.
 */
using UnityEngine;
using System.Collections;

public class ResetPyramide : MonoBehaviour {

	public Transform[] Shards;

	public void ResetPositions(){
		foreach (Transform shar in Shards){
			shar.GetComponent<Rigidbody>().isKinematic = false;
			shar.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
			shar.GetComponent<Rigidbody>().angularVelocity = new Vector3(0, 0, 0);
			shar.localPosition = new Vector3(0, 0, 0);
			shar.localEulerAngles = new Vector3(0, 0, 0);
		}
		// A reset restarts the 5 seconds.
		StopAllCoroutines();
		StartCoroutine(Physics_false());
	}

	IEnumerator Physics_false(){
		yield return new WaitForSeconds(5);
		foreach (Transform shar in Shards){
		shar.GetComponent<Rigidbody>().isKinematic = true;
		}
	}
}
