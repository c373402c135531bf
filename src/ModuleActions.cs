/*
 * When a Camera-tagged collider enters the trigger, each flag that is set acts: it destroys the
 * parent object, destroys NextModule or activates it.
 */
using UnityEngine;

public class ModuleActions : MonoBehaviour {

	public bool DestroyLast;
	public bool ActivateNext;
	public bool DestroyNext;
	public GameObject NextModule;

	void OnTriggerEnter(Collider other){

		if (other.gameObject.tag == "Camera"){

			if (DestroyLast) { Destroy(transform.parent.transform.gameObject); }
			if (DestroyNext) { 
				Destroy(NextModule);
			}
			if (ActivateNext) {
				NextModule.SetActive(true); 
			}

		}
	}

}
