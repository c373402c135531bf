/*
 * Endlessly flashes two images in random order. It waits 4 s, plays a signal, shows one image and
 * then the other after 0.1 s. It then fades both together by 0.02 alpha per physics step, about 50
 * steps from full, and starts the cycle again as a fresh coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MenuA : MonoBehaviour {
	public Image a1;
	public Image a2;
	public AudioClip Signal;

	private Image use_a1;
	private Image use_a2;
	void Start () {
		StartCoroutine (iStart());
	}

	IEnumerator iStart()
	{
		if (Random.Range (0, 2) == 0) {
			use_a1 = a1;
			use_a2 = a2;
		} else {
			use_a1 = a2;
			use_a2 = a1;
		}
		yield return new WaitForSeconds (4f);
		a1.GetComponent<AudioSource>().PlayOneShot(Signal);
		use_a1.color = new Color(1,1,1,1);
		yield return new WaitForSeconds (0.1f);
		use_a2.color = new Color(1,1,1,1);
		while (use_a1.color.a > 0) {
			use_a1.color = use_a1.color - new Color(0f,0f,0f,0.02f);
			// Copying the first image's colour keeps both fades in step.
			use_a2.color = use_a1.color;
			yield return new WaitForFixedUpdate ();
		}
		StartCoroutine (iStart());
	}
}
