/*
 * Starts a level's scene when its tile gets a short tap that does not drag. Start converts the
 * drag threshold to pixels and ignores presses for the first 3 seconds. OnMouseDown arms CanGo and
 * starts a timer that disarms it. Update records the farthest distance the pointer moves while
 * CanGo is armed, and OnMouseUp loads the level only if that distance stays under the threshold.
 */
using UnityEngine;
using System.Collections;

public class LevelTouch : MonoBehaviour {
	private UIofMenu savedComponent;
	public float LimitedTime;
	[Range(0f, 1f)]
	public float LimitedScreenPercent;
	private bool CanGo;
	private bool StartCan;
	private Vector2 TouchedPos;
	private float MaxMagnitude;
	private Coroutine PressTimer;

	void Start () {
		// Converts the fraction to pixels in place. For example, 0.05 on a 1080-pixel-wide screen
		// gives 54, so this must run once before any comparison.
		LimitedScreenPercent = LimitedScreenPercent * Screen.width;
		savedComponent = GameObject.Find ("UI").GetComponent<UIofMenu>();
		StartCoroutine (i_Start());
	}

	IEnumerator i_Start()
	{
		yield return new WaitForSeconds(3f);
		// Until this is set, OnMouseDown never arms CanGo, so taps in the first 3 seconds are
		// ignored.
		StartCan = true;
	}

	void OnMouseDown() {
		MaxMagnitude = 0;
		if(StartCan){
		CanGo = true;}
		TouchedPos = Input.mousePosition;
		if (PressTimer != null) { StopCoroutine (PressTimer); }
		PressTimer = StartCoroutine (awaitof());
	}

	/// <summary>
	/// Each press stops the last press's timer and starts its own.
	/// </summary>
	IEnumerator awaitof()
	{
		// Holding longer than LimitedTime disarms CanGo, so a long press releases without loading.
		yield return new WaitForSeconds(LimitedTime);
		CanGo = false;
	}

	void OnMouseUp() {
		// Loads only if the farthest drag stayed under the pixel threshold and the press was
		// neither too long nor already used.
		if (MaxMagnitude < LimitedScreenPercent && CanGo) {
			StartCoroutine(LoadAction());
		}
	}

	IEnumerator LoadAction()
	{
		CanGo = false;
		// buttonOfLevel on the shared UIofMenu is set once, so a second tap or another tile cannot
		// start a second load.
		if (!savedComponent.buttonOfLevel) {
			savedComponent.buttonOfLevel = true;
			savedComponent.GetComponent<Animation> ().Play ("LoadScreen");
			this.GetComponent<AudioSource> ().Play ();
			yield return new WaitForSeconds (1f);
			// The parent object's name must parse as an integer index into Levels. A parent named
			// "2" loads Levels[2].SceneName, and a non-numeric name makes int.Parse throw.
			UnityEngine.SceneManagement.SceneManager.LoadSceneAsync (savedComponent.Levels [int.Parse (transform.parent.gameObject.name)].SceneName);
		}
	}

	// Update is called once per frame
	void Update () {
		if (CanGo) {
			// Keeps the largest distance from the press point, so dragging away and back still
			// counts as a drag.
			if(((new Vector2(Input.mousePosition.x, Input.mousePosition.y)) - TouchedPos).magnitude>MaxMagnitude)
			{
				MaxMagnitude = ((new Vector2(Input.mousePosition.x, Input.mousePosition.y)) - TouchedPos).magnitude;
			}

		}
	}
}
