using UnityEngine;

/// <summary>
/// Volume and pitch follow Y spin, reaching full at 2 rad/s.
/// </summary>
public class SoundValve : MonoBehaviour {

	public float relativeTrque;
	Rigidbody ComponentOf;
	AudioSource ComponentSource;
	// Use this for initialization
	void Start () {
		ComponentOf = GetComponent<Rigidbody>();
		ComponentSource = GetComponent<AudioSource>();
	}

	// Update is called once per frame
	void Update () {

		// Either way of spinning sounds the same.
		relativeTrque = Mathf.Abs(ComponentOf.angularVelocity.y);
		if (relativeTrque < 2){
			ComponentSource.volume = relativeTrque / 2;
			ComponentSource.pitch = relativeTrque / 2;
		} else {
			ComponentSource.volume = 1;
			ComponentSource.pitch = 1;
		}
	}
}
