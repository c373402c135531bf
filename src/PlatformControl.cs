/*
 * Plays per-axis AnimationCurves on MainObject once a Listener-tagged collider enters the trigger,
 * moving its position, its rotation or both, and carrying along any pyramid parented onto it.
 * ReCalculation starts each enabled part once: it records the start pose and curve lengths, then
 * starts a loop that relaunches itself every fixed step. That loop acts only while using_transform
 * or using_rotation is set. Start copies these from the inspector flags, and MovePods sets them
 * after sliding MainObject along its curve.
 */
using UnityEngine;
using System.Collections;

public class PlatformControl : MonoBehaviour {

	public Transform MainObject;
	public CrashFull Pyramide_on_this;

	[Header("Transform")]
	public bool use_transform;
	public bool andTranslate;
	/// <summary>
	/// This is the runtime gate the transform loop reads; use_transform itself is cleared so the
	/// trigger starts the loop only once.
	/// </summary>
	[HideInInspector]
	public bool using_transform;
	[Range(0.01f, 1)]
	public float t_clip_speed;
	public AnimationCurve t_clip_X;
	public AnimationCurve t_clip_Y;
	public AnimationCurve t_clip_Z;
	/// <summary>
	/// Passes left per axis. Each pass ends with a decrement and a direction flip, and an axis
	/// stops once its count reaches 0.
	/// </summary>
	public Vector3 t_cycles;
	private Vector3 transform_point;
	/// <summary>
	/// Current time on each curve, which rises on forward passes and falls on backward ones; t_back
	/// holds 0 for forward and 1 for backward per axis.
	/// </summary>
	private Vector3 t_read;
	/// <summary>
	/// Progress within the current pass, counting up from 0 to t_read_max whichever way the curve
	/// is played.
	/// </summary>
	private Vector3 t_read_positive;
	private Vector3 t_read_max;
	private Vector3 t_old_position;
	private Vector3 t_back = new Vector3(0, 0, 0);
	[Header("Rotation")]
	public bool use_rotation;
	[HideInInspector]
	public bool using_rotation;
	[Range(0.01f, 1)]
	public float r_clip_speed;
	public AnimationCurve r_clip_X;
	public AnimationCurve r_clip_Y;
	public AnimationCurve r_clip_Z;
	public Vector3 r_cycles;
	/// <summary>
	/// Rotation counterparts of the t_ fields, with MainObject.eulerAngles as the base pose.
	/// </summary>
	private Vector3 rotation_point;
	private Vector3 r_read;
	private Vector3 r_read_positive;
	private Vector3 r_read_max;
	private Vector3 r_old_position;
	private Vector3 r_back = new Vector3(0, 0, 0);

	[Header("Additionals")]
	public float speedOfPods;
	public AnimationCurve clip_PodsBack;

	void Start () {
	
		using_transform = use_transform;
		using_rotation = use_rotation;

		if (Pyramide_on_this != null){
			Pyramide_on_this.If_on_platform = this;
		}

	}

	void OnTriggerEnter(Collider other){

		if (other.gameObject.tag == "Listener"){
			ReCalculation();
		}
	}

	void ReCalculation(){

		if (use_transform){

			// Cleared first so later Listener entries don't start a second loop.
			use_transform = false;

			if (Pyramide_on_this != null){
				// Parenting the pyramid's parent under MainObject makes the pyramid follow the
				// platform's motion.
				Pyramide_on_this.transform.parent.transform.SetParent(MainObject.transform);
			}

			transform_point =  MainObject.localPosition;

			// A curve's length is the time of its last key, so each curve needs at least one key.
			t_read_max = new Vector3(t_clip_X.keys[t_clip_X.length- 1].time, t_clip_Y.keys[t_clip_Y.length- 1].time, t_clip_Z.keys[t_clip_Z.length- 1].time);

			// On the first run t_read is still zero, so these sign flips leave t_read_positive
			// unchanged.
			if (t_read.x < 0){ t_read_positive = new Vector3(-t_read_positive.x, t_read_positive.y, t_read_positive.z); }
			if (t_read.y < 0){ t_read_positive = new Vector3(t_read_positive.x, -t_read_positive.y, t_read_positive.z); }
			if (t_read.z < 0){ t_read_positive = new Vector3(t_read_positive.x, t_read_positive.y, -t_read_positive.z); }

			StartCoroutine(ProcessOf_transform());

		}

		if (use_rotation){

			use_rotation = false;

			if (Pyramide_on_this != null){
				Pyramide_on_this.transform.parent.transform.SetParent(MainObject.transform);
			}

			rotation_point = MainObject.eulerAngles;

			r_read_max = new Vector3(r_clip_X.keys[r_clip_X.length- 1].time, r_clip_Y.keys[r_clip_Y.length- 1].time, r_clip_Z.keys[r_clip_Z.length- 1].time);

			if (r_read.x < 0){ r_read_positive = new Vector3(-r_read_positive.x, r_read_positive.y, r_read_positive.z); }
			if (r_read.y < 0){ r_read_positive = new Vector3(r_read_positive.x, -r_read_positive.y, r_read_positive.z); }
			if (r_read.z < 0){ r_read_positive = new Vector3(r_read_positive.x, r_read_positive.y, -r_read_positive.z); }

			StartCoroutine(ProcessOf_rotation());
		
		}
	}


	/// <summary>
	/// For example, with a curve ending at time 1 and t_clip_speed 0.25, four steps take t_read to
	/// 1. The fifth resets progress, decrements the count and flips direction without moving. Four
	/// more steps then bring t_read back to 0.
	/// </summary>
	IEnumerator ProcessOf_transform(){

		if (using_transform){

			if (t_cycles.x > 0){
				if (t_read_positive.x < t_read_max.x){
					t_read_positive.x += t_clip_speed;
				
					if (t_back.x == 0){
						t_read += new Vector3(t_clip_speed, 0, 0);
					} else {
						t_read -= new Vector3(t_clip_speed, 0, 0);
					}

					// The default mode places the axis at the base value plus the curve value.
					// andTranslate instead moves the object by the curve value every step in local
					// space, so there the curve acts as a per-step offset.
					if (!andTranslate){
						MainObject.localPosition = new Vector3(transform_point.x + t_clip_X.Evaluate(t_read.x), MainObject.localPosition.y, MainObject.localPosition.z);
					} else {
						MainObject.Translate(new Vector3(t_clip_X.Evaluate(t_read.x), 0, 0));
					}


				} else {
					t_read_positive = new Vector3(0, t_read_positive.y, t_read_positive.z);
					t_cycles -= new Vector3(1, 0, 0);

					if (t_back.x != 0){ t_back = new Vector3(0, t_back.y, t_back.z); } else {
						t_back = new Vector3(1, t_back.y, t_back.z); }

				}
			}

			if (t_cycles.y > 0){
				if (t_read_positive.y < t_read_max.y){
					t_read_positive.y += t_clip_speed;
					
					if (t_back.y == 0){
						t_read += new Vector3(0, t_clip_speed, 0);
					} else {
						t_read -= new Vector3(0, t_clip_speed, 0);
					}
					
					if (!andTranslate){
						MainObject.localPosition = new Vector3(MainObject.localPosition.x, transform_point.y + t_clip_Y.Evaluate(t_read.y), MainObject.localPosition.z);
					} else {
						MainObject.Translate(new Vector3(0, t_clip_Y.Evaluate(t_read.y), 0));
					}
					
					
				} else {
					t_read_positive = new Vector3(t_read_positive.x, 0, t_read_positive.z);
					t_cycles -= new Vector3(0, 1, 0);

					if (t_back.y != 0){ t_back = new Vector3(t_back.x, 0, t_back.z); } else {
						t_back = new Vector3(t_back.x, 1, t_back.z); }

				}
			}

			if (t_cycles.z > 0){
				if (t_read_positive.z < t_read_max.z){
					t_read_positive.z += t_clip_speed;

					if (t_back.z == 0){
						t_read += new Vector3(0, 0, t_clip_speed);
					} else {
						t_read -= new Vector3(0, 0, t_clip_speed);
					}
					
					if (!andTranslate){
						MainObject.localPosition = new Vector3(MainObject.localPosition.x, MainObject.localPosition.y, transform_point.z + t_clip_Z.Evaluate(t_read.z));
					} else { 
						MainObject.Translate(new Vector3(0, 0, t_clip_Z.Evaluate(t_read.z))); 
					}


				} else {
					t_read_positive = new Vector3(t_read_positive.x, t_read_positive.y, 0);
					t_cycles -= new Vector3(0, 0, 1);

					if (t_back.z != 0){ t_back = new Vector3(t_back.x, t_back.y, 0); } else {
						t_back = new Vector3(t_back.x, t_back.y, 1); }

				}
			}
		}

		// Each step starts a fresh copy of this coroutine instead of looping, so it keeps ticking
		// after all cycles end and while the gate is off.
		yield return new WaitForFixedUpdate();
		StartCoroutine(ProcessOf_transform());

	}


	IEnumerator ProcessOf_rotation(){
		
		if (using_rotation){
			if (r_cycles.x > 0){
				if (r_read_positive.x < r_read_max.x){
					r_read_positive.x += r_clip_speed;
					
					if (r_back.x == 0){
						r_read += new Vector3(r_clip_speed, 0, 0);
					} else {
						r_read -= new Vector3(r_clip_speed, 0, 0);
					}

					MainObject.eulerAngles = new Vector3(rotation_point.x + r_clip_X.Evaluate(r_read.x), MainObject.eulerAngles.y, MainObject.eulerAngles.z);

					
					
				} else {
					r_read_positive = new Vector3(0, r_read_positive.y, r_read_positive.z);
					r_cycles -= new Vector3(1, 0, 0);
					
					if (r_back.x != 0){ r_back = new Vector3(0, r_back.y, r_back.z); } 
					else { r_back = new Vector3(1, r_back.y, r_back.z); }
					
				}
			}
			
			if (r_cycles.y > 0){
				if (r_read_positive.y < r_read_max.y){
					r_read_positive.y += r_clip_speed;
					
					if (r_back.y == 0){
						r_read += new Vector3(0, r_clip_speed, 0);
					} else {
						r_read -= new Vector3(0, r_clip_speed, 0);
					}

					MainObject.eulerAngles = new Vector3(MainObject.eulerAngles.x, rotation_point.y + r_clip_Y.Evaluate(r_read.y), MainObject.eulerAngles.z);

				} else {
					r_read_positive = new Vector3(r_read_positive.x, 0, r_read_positive.z);
					r_cycles -= new Vector3(0, 1, 0);
					
					if (r_back.y != 0){ r_back = new Vector3(r_back.x, 0, r_back.z);} 
					else { r_back = new Vector3(r_back.x, 1, r_back.z); }
					
				}
			}
			
			if (r_cycles.z > 0){
				if (r_read_positive.z < r_read_max.z){
					r_read_positive.z += r_clip_speed;
					
					if (r_back.z == 0){
						r_read += new Vector3(0, 0, r_clip_speed);
					} else {
						r_read -= new Vector3(0, 0, r_clip_speed);
					}
					
					MainObject.eulerAngles = new Vector3(MainObject.eulerAngles.x, MainObject.eulerAngles.y, rotation_point.z + r_clip_Z.Evaluate(r_read.z));

					
				} else {
					r_read_positive = new Vector3(r_read_positive.x, r_read_positive.y, 0);
					r_cycles -= new Vector3(0, 0, 1);
					
					if (r_back.z != 0){ r_back = new Vector3(r_back.x, r_back.y, 0); } else {
						r_back = new Vector3(r_back.x, r_back.y, 1); }
					
				}
		}
	}
		yield return new WaitForFixedUpdate();
		StartCoroutine(ProcessOf_rotation());

	}



	/// <summary>
	/// The caller must start this with StartCoroutine. It tags MainObject OnlyShot while sliding it
	/// along local z by clip_PodsBack's value each fixed step, then tags it ShotPod and opens both
	/// gates. Opening the gates only matters for loops that ReCalculation has already started.
	/// </summary>
	public IEnumerator MovePods(){
		MainObject.tag = "OnlyShot";
		float speedOf = 0;
		while (speedOf < clip_PodsBack.keys[clip_PodsBack.length- 1].time) {
			MainObject.Translate(new Vector3(0, 0, clip_PodsBack.Evaluate(speedOf)));
			speedOf += speedOfPods;
			
			yield return new WaitForFixedUpdate();
		}
		MainObject.tag = "ShotPod";
		using_transform = true;
		using_rotation = true;
	}

}
