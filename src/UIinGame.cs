/*
 * Plays AN's Arrow or Notify animation, chosen by its sprite's name. When a Listener or Camera
 * collider enters the trigger, it stops that animation, fades AN out and destroys this object.
 */
using UnityEngine;
using System.Collections;

public class UIinGame : MonoBehaviour {

	public GameObject AN;
	
	void Start () {

		if (AN.GetComponent<SpriteRenderer>().sprite.name == "Arrow"){
			AN.GetComponent<Animation>().Play("Arrow");
		}
		if (AN.GetComponent<SpriteRenderer>().sprite.name == "Notify"){
			AN.GetComponent<Animation>().Play("Notify");
		}
	}

	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "Listener" || other.gameObject.tag == "Camera"){
			StartCoroutine(ProcessOfEnd());
		}
	}

	IEnumerator ProcessOfEnd(){

		AN.GetComponent<Animation>().Stop();
		SpriteRenderer spr = AN.GetComponent<SpriteRenderer>();
		// At 0.07 per fixed step, full alpha takes 15 steps to reach 0 or below.
		while (spr.color.a > 0){
			spr.color -= new Color(0, 0, 0, 0.07f);
			yield return new WaitForFixedUpdate();
		}
		Destroy(this.gameObject);
	}
}
