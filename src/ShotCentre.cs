/*
 * Turns each new finger on screen into a shot. FixedUpdate notices when the touch count rises and
 * raycasts from the newest touch through this camera against ShotInputLayer. CreateExplosion then
 * acts on the hit object's tag. Pyramid tags are handed to CrashFull. Other shootable tags reuse
 * the next pooled explosion, placed at the hit point and started with Other_force, and then charge
 * energy through BaseSystem.
 */
using UnityEngine;

public class ShotCentre : MonoBehaviour {
	[Header("Settings for touches")]
	[Range(0.01f, 0.1f)]
	public float SpeedOfAmount;
	public LayerMask ShotInputLayer;
	public Transform CloneCentre;
	public GameObject[] Explosions;

	/// <summary>
	/// Index into the Explosions pool, advanced before each use.
	/// </summary>
	private int Count_of_explosion;
	private GameObject FutureExplosion;

	[Range(0f, 3f)]
	[Header("Other settings")]
	public float Pyramide_force;
	[Range(0f, 3f)]
	public float Other_force;
	[HideInInspector]
	public int pyramide_index;


	private Vector3 PointRay;
	RaycastHit hit;
	private float Hit_distance;
	bool AccessToTouch = true;
	int SaveTouch;

	void Start () {
		// Rays reach 90% of the far clip plane. For example, a far plane of 1000 gives 900.
		Hit_distance = (this.GetComponent<Camera>().farClipPlane)*0.9f;
	}

	public void EditorTouch()
	{
			  		
	}

	void FixedUpdate() {
		// Fires only when the count rises, so a held finger shoots once. When a second finger
		// lands, the count becomes 2 and touches[1] is used.
		if (Input.touchCount > 0 && Input.touchCount > SaveTouch) {
			SaveTouch = Input.touchCount;

			if(AccessToTouch){

			Ray ray = this.GetComponent<Camera> ().ScreenPointToRay (Input.touches[SaveTouch - 1].position);

			if (Physics.Raycast (ray, out hit, Hit_distance, ShotInputLayer)) {
				AccessToTouch = false;
				PointRay = hit.point;
				CreateExplosion(hit.transform.gameObject);
			}
			
			}
		}


		// Lowering SaveTouch as fingers lift lets the next new touch fire again.
		if (Input.touchCount < SaveTouch) {
			SaveTouch = Input.touchCount;
		}
	}

	void CreateExplosion (GameObject Touched) {

		if (Touched.tag == "ShotPyramide") {
			Touched.GetComponent<CrashFull>().CrashToShards(pyramide_index, this);
		}
		if (Touched.tag == "ShotOther" || Touched.tag == "ShotPendulumn" || Touched.tag == "ShotPendulumnZ") {
			Count_of_explosion++;
			// Wraps in round-robin order. With 3 explosions the indices run 1, 2, 0, 1, so the
			// first shot uses index 1.
			if(Count_of_explosion >= Explosions.Length){Count_of_explosion = 0;}
			FutureExplosion = Explosions[Count_of_explosion];
			FutureExplosion.transform.position = PointRay;
			FutureExplosion.GetComponent<Explosion>().Touched = Touched;
			FutureExplosion.GetComponent<Explosion>().inStart(Other_force);
			// A ShotOther hit passes 0 to EnergyDel_other, while both pendulum tags pass -1.
			if(Touched.tag == "ShotOther"){this.GetComponent<BaseSystem>().EnergyDel_other(0);}
			else if(Touched.tag == "ShotPendulumn"){this.GetComponent<BaseSystem>().EnergyDel_other(-1);}
			else{this.GetComponent<BaseSystem>().EnergyDel_other(-1);}
		}
		if (Touched.tag == "ShotPod") {
			Count_of_explosion++;
			if(Count_of_explosion >= Explosions.Length){Count_of_explosion = 0;}
			FutureExplosion = Explosions[Count_of_explosion];
			FutureExplosion.transform.position = PointRay;
			FutureExplosion.GetComponent<Explosion>().Touched = Touched;
			FutureExplosion.GetComponent<Explosion>().inStart(Other_force);
			this.GetComponent<BaseSystem>().EnergyDel_other(-1);
		}

		// Re-enabled after every dispatch, including hits whose tag matches none of the cases.
		AccessToTouch = true;
	}
}
