/*
 * Builds a physics rope from hinged clones of BeginJoint running toward InsidePivot. Each frame it
 * draws the rope with a LineRenderer through BeginJoint, every joint in order, then the pivot.
 */
using UnityEngine;
using System.Collections.Generic;

public class RopeSystem : MonoBehaviour {

	public LineRenderer LineOfRope;
	public int CountOfJoints;
	public GameObject BeginJoint;
	public GameObject ToObject;
	public Transform InsidePivot;

	private int SaveCountOfJoints, UpdateCountOfJoints;

	private List<Rigidbody> JointsToRope = new List<Rigidbody>();

	void Awake () {
		LineOfRope.SetVertexCount(CountOfJoints + 2);
		// Joints are spaced evenly toward the pivot. From y 5 to y 0 with 5 joints they sit at 4,
		// 3, 2, 1 and 0, so the last one lands on the pivot. CountOfJoints must be at least 1.
		Vector3 FinalDistance = (BeginJoint.transform.position - InsidePivot.position) / CountOfJoints;
		Rigidbody SaveComponent = BeginJoint.GetComponent<Rigidbody>();
		// The loop below counts CountOfJoints down to 0, so the original is kept here for Update's
		// vertex indices.
		SaveCountOfJoints = CountOfJoints;
		while (CountOfJoints > 0){
			GameObject NewJoint = Instantiate(BeginJoint);
			NewJoint.transform.position = SaveComponent.transform.position - FinalDistance;
			NewJoint.GetComponent<Rigidbody>().isKinematic = false;
			NewJoint.GetComponent<HingeJoint>().connectedBody = SaveComponent;
			NewJoint.transform.parent = SaveComponent.transform.parent;
			SaveComponent = NewJoint.GetComponent<Rigidbody>();
			JointsToRope.Add(NewJoint.GetComponent<Rigidbody>());
			CountOfJoints -= 1;
		}
		JointsToRope[JointsToRope.Count - 1].GetComponent<HingeJoint>().useSpring = false;
		InsidePivot.GetComponent<HingeJoint>().connectedBody = SaveComponent;
	}


	void Update () {
		UpdateCountOfJoints = SaveCountOfJoints;
		LineOfRope.SetPosition(0, BeginJoint.transform.position);
		while (UpdateCountOfJoints > 0){
			LineOfRope.SetPosition(UpdateCountOfJoints, JointsToRope[UpdateCountOfJoints - 1].transform.position);
			UpdateCountOfJoints -= 1;
		}
		LineOfRope.SetPosition(SaveCountOfJoints + 1, InsidePivot.position);
	}
}
