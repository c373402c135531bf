/*
 * Shows three hints in turn on this object's Image: the starting sprite, then Slabs, then
 * Collision_spr. Each is faded in, held and faded out, with pauses between, and the object then
 * destroys itself.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StudyOfPlayer : MonoBehaviour {

	[Header("Local")]
	public GameObject Arrow;
	public Sprite Slabs;
	public Sprite Collision_spr;

	void Start () {

		// Without an Image the object stays and nothing runs.
		if (gameObject.GetComponent<Image>()){
			StartCoroutine(iStart());
		}

	}

	IEnumerator iStart(){
		yield return new WaitForSeconds(2);
		// Alpha steps of 0.05 per fixed step take about 20 steps, and the 0.1 steps below take
		// about 10. All waits use scaled time, so the sequence halts while timeScale is 0.
		while (GetComponent<Image>().color.a < 1f){
			GetComponent<Image>().color += new Color(0, 0, 0, 0.05f);
			yield return new WaitForFixedUpdate();
		}
		yield return new WaitForSeconds(5);
		while (GetComponent<Image>().color.a > 0f){
			GetComponent<Image>().color -= new Color(0, 0, 0, 0.05f);
			yield return new WaitForFixedUpdate();
		}
		yield return new WaitForSeconds(7);
		GetComponent<Image>().sprite = Slabs;
		while (GetComponent<Image>().color.a < 1f){
			GetComponent<Image>().color += new Color(0, 0, 0, 0.1f);
			yield return new WaitForFixedUpdate();
		}
		yield return new WaitForSeconds(7);
		while (GetComponent<Image>().color.a > 0f){
			GetComponent<Image>().color -= new Color(0, 0, 0, 0.05f);
			yield return new WaitForFixedUpdate();
		}
		yield return new WaitForSeconds(25);
		GetComponent<Image>().sprite = Collision_spr;
		while (GetComponent<Image>().color.a < 1f){
			GetComponent<Image>().color += new Color(0, 0, 0, 0.05f);
			yield return new WaitForFixedUpdate();
		}
		yield return new WaitForSeconds(4);
		while (GetComponent<Image>().color.a > 0f){
			GetComponent<Image>().color -= new Color(0, 0, 0, 0.1f);
			yield return new WaitForFixedUpdate();
		}
		Destroy(this.gameObject);
	}
}
