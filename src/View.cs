/*
 * Shows a splash image for 3 s, then fades its alpha by 0.05 per physics step, about 20 steps from
 * full. It then loads NameOfNextScene synchronously.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class View : MonoBehaviour {
	public Image view;
	public string NameOfNextScene;

	void Start () {
		StartCoroutine (iStart());
	}

	IEnumerator iStart()
	{
		yield return new WaitForSeconds (3f);

		while (view.color.a > 0) {
			view.color = view.color - new Color(0,0,0,0.05f);
			yield return new WaitForFixedUpdate ();
		}

		UnityEngine.SceneManagement.SceneManager.LoadScene(NameOfNextScene);
	}

}
