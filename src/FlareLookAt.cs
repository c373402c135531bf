using UnityEngine;
public class FlareLookAt : MonoBehaviour 
{
	bool canCompute;
	Transform cam;
	
	void OnBecameVisible () 
	{
		canCompute = true;
	}
	
	// Use this for initialization
	void Start () 
	{
		cam = Camera.main.transform;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Only turns while some camera renders this flare; off-screen flares keep their last
		// facing.
		if(canCompute)
		{
			transform.LookAt(cam.position);
		}
	}
	
	void OnBecameInvisible () 
	{
		canCompute = false;
	}
}
