/*
 * Runs one-shot actions when an object tagged Listener or Camera enters this trigger. Each enabled
 * option clears its own flag after firing, so later entries skip it. The options toggle
 * kinematics, shift the camera parent and level groups back on z, set velocities with a random
 * spread, play an animation or audio, and start a camera rotation. Separately, new_pos moves
 * MainObject to a local position after a delay counted from Start.
 */
using UnityEngine;
using System.Collections;

public class TriggerActions : MonoBehaviour {

	public GameObject MainObject;
	public bool changeIsKinematic = false;
	
	[Header("Add Force")]
	public bool add_force = false;
	public bool NoRandom;
	public Vector3 add_Force;
	public Vector3 add_Torque;
	public Vector3 add_RelativeTorque;
	
	[Header("New Position")]
	public bool new_pos = false;
	public float timeAStart;
	public Vector3 newPosition;
	
	[Header("Animation Player")]
	public bool Use_anim = false;
	public AnimationClip AnimationOnObject;
	
	[Header("Audio Player")]
	public bool Use_audio = false;

	[Header("Reset Float")]
	public bool Use_rf = false;
	public int Distance; 
	private Transform ParentOfCamera;
	private Transform Pyramides;
	private Transform Modules;

	[Header("Camera Rotation 360")]
	public bool Use_sCR;
	public float speedCamRot;
	void Start () {
		if (Use_rf) {
			// Lookups run only when Use_rf is set. These named objects must exist, or Find returns
			// null.
			ParentOfCamera = GameObject.Find ("Parent of Camera").transform;
			Pyramides = GameObject.Find ("Pyramides").transform;
			Modules = GameObject.Find ("Modules").transform;
		}
		if (new_pos) {
			StartCoroutine (WaitNp());
		}
	}
	

	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "Listener" || other.gameObject.tag == "Camera") {
			if (changeIsKinematic) {
				// The flag is cleared before toggling, so re-entering the trigger does not flip
				// the body back.
				changeIsKinematic = false;
				MainObject.GetComponent<Rigidbody> ().isKinematic = !(MainObject.GetComponent<Rigidbody> ().isKinematic);
			}
			if(Use_rf)
			{
				Use_rf = false;
				// All three groups move by the same z, so their relative layout is kept. With
				// Distance 100, each z drops by 100.
				ParentOfCamera.position = ParentOfCamera.position - new Vector3 (0, 0, Distance);
				Modules.position = Modules.position - new Vector3 (0, 0, Distance);
				Pyramides.position = Pyramides.position - new Vector3 (0, 0, Distance);
			}
			if(add_force)
			{
				add_force = false;
				float Force_Final = 1f;
				if(!NoRandom){
					// Velocity and angular velocity get independent factors between 0.9 and 1.1.
					// For example, add_Force (0,0,10) with 1.05 gives (0,0,10.5). NoRandom keeps
					// the factor at 1.
					Force_Final = Random.Range(0.9f, 1.1f);	}
				// Assigning velocity replaces the body's current motion instead of adding to it.
				// Only the relative torque is added, as an impulse.
				MainObject.GetComponent<Rigidbody> ().velocity = add_Force * Force_Final;
				if(!NoRandom){
					Force_Final = Random.Range (0.9f, 1.1f);	}
				MainObject.GetComponent<Rigidbody> ().angularVelocity = (add_Torque * Force_Final);
				MainObject.GetComponent<Rigidbody> ().AddRelativeTorque (add_RelativeTorque, ForceMode.Impulse);
			}
			if(Use_anim)
			{
				Use_anim = false;
				// Plays by clip name, so the clip must be registered on MainObject's Animation
				// component.
				MainObject.GetComponent<Animation>().Play(AnimationOnObject.name);
			}
			if(Use_audio)
			{
				Use_audio = false;
				MainObject.GetComponent<AudioSource>().Play();
			}
			if(Use_sCR)
			{
				Use_sCR = false;
				GameObject.Find ("Main Camera").GetComponent<BaseSystem>().CamRotation(speedCamRot);
			}


		}
	}

	IEnumerator WaitNp()
	{
		yield return new WaitForSeconds(timeAStart);
		// Sets the local position, relative to MainObject's parent.
		MainObject.GetComponent<Transform> ().localPosition = newPosition;
	}


}
