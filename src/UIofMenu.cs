/*
 * Builds the level-select menu and handles its buttons. Start first counts launches to decide
 * whether to show the rate popup. It then unlocks levels in order based on saved "Rate" keys, sets
 * star sprites and sums saved "D" distances. It combines that total with the other mode's stored
 * total and restores the sound state. The buttons toggle sound with a debounce, handle the rate
 * popup, switch mode, quit or open links. LevelTouch reads Levels and the buttonOfLevel flag.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UIofMenu : MonoBehaviour {
	[System.Serializable]
	public class Rooms{
		public string SceneName;  
		public SpriteRenderer StarsOnLevel;
		public SpriteRenderer LevelImage;
		public SpriteRenderer GlowImage;
	}
	public Sprite Stars_1;
	public Sprite Stars_2;
	public Sprite Stars_3;
	public Rooms[] Levels;
	public string NameOfModeN;

	[Header ("Sound")]
	public Sprite SoundOn;
	public Sprite SoundOff;
	public Image P1;
	public Image P2;
	private Animation SoundParent;
	private bool SoundAnimController = true;
	private bool soundAccess = true;

	[Header ("Distance")]
	public Text DistanceText;

	[Header ("Development")]
	public bool ResetOfSaves;

	[HideInInspector]
	public bool buttonOfLevel;
	[Header ("Rate game")]
	public GameObject RateImage;
	public Image ImageMove;


	void Start () {
		// The counter is incremented before it is checked. A first launch stores 1, so the fourth
		// launch reads 4 and shows the popup unless a "rated" key exists.
		if (PlayerPrefs.HasKey ("ratedCount")) {
			PlayerPrefs.SetInt ("ratedCount", PlayerPrefs.GetInt ("ratedCount") + 1);
			if (!PlayerPrefs.HasKey ("rated")) {
				if (PlayerPrefs.GetInt ("ratedCount") > 3) {
					RateImage.SetActive (true);
					// Stops ImageMove from catching input while the popup is open. RateGame and
					// RateLater restore it.
					ImageMove.raycastTarget = false;
					GameObject.Find("Main Camera").GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = true;
				}
			}
				
		} else {
			PlayerPrefs.SetInt ("ratedCount", 1);
		}
		// This runs after the counter is saved, so DeleteAll also erases the count just written.
		if (ResetOfSaves) {
			ResetOfSaves = false;
			PlayerPrefs.DeleteAll();
		}

		int i = 0;
		int temp_D = 0;

		// Level 0 is always open. Any later level opens only if the level before it has a saved
		// "Rate" key.
		while (i < Levels.Length) {
			if (i > 0) {
				Levels [i].LevelImage.transform.parent.gameObject.SetActive (true);
				if (PlayerPrefs.HasKey (Levels [i - 1].SceneName + "Rate")) {
					// A level's distance counts only when the level is unlocked. For example, D
					// values of 120 and 80 with level 0 rated give 200.
					temp_D = temp_D + PlayerPrefs.GetInt (Levels [i].SceneName + "D"); 
					if(PlayerPrefs.HasKey (Levels [i].SceneName + "Rate")){
						float temp_R = PlayerPrefs.GetFloat (Levels [i].SceneName + "Rate");
						// Star thresholds are above 0.8 for three stars, above 0.4 for two, and
						// one otherwise. A rate of 0.5 or exactly 0.8 gives two.
						if (temp_R > 0.8f) {
							Levels [i].StarsOnLevel.sprite = Stars_3;
						} else if (temp_R > 0.4f) {
							Levels [i].StarsOnLevel.sprite = Stars_2;
						} else {
							Levels [i].StarsOnLevel.sprite = Stars_1;
						}
					}
				} else {
					// A locked tile is dimmed, its collider is disabled so it stops receiving
					// clicks, and its stars are hidden.
					Levels [i].LevelImage.color = new Color (1, 1, 1, 0.17f);
					Levels [i].GlowImage.color = new Color (1, 1, 1, 0.37f);
					Levels [i].LevelImage.GetComponent<BoxCollider> ().enabled = false;
					Levels [i].StarsOnLevel.sprite = null;
				} 

				i++;
			} else {
				temp_D = temp_D + PlayerPrefs.GetInt (Levels [i].SceneName + "D");
				Levels [i].LevelImage.transform.parent.gameObject.SetActive (true);
				if(PlayerPrefs.HasKey (Levels [i].SceneName + "Rate")){
					float temp_R = PlayerPrefs.GetFloat (Levels [i].SceneName + "Rate");
					if (temp_R > 0.8f) {
						Levels [i].StarsOnLevel.sprite = Stars_3;
					} else if (temp_R > 0.4f) {
						Levels [i].StarsOnLevel.sprite = Stars_2;
					} else {
						Levels [i].StarsOnLevel.sprite = Stars_1;
					}
				}else{
					Levels [i].StarsOnLevel.sprite = null;
				}

				i++;
			}
		}

		// Each mode saves its own total under "s1" or "s1X" and then adds the other mode's saved
		// total. For example, 200 here plus 150 saved shows "350 meters".
		if (Levels[0].SceneName == "Room1") {
			PlayerPrefs.SetInt ("s1", temp_D);
			temp_D = temp_D + PlayerPrefs.GetInt ("s1X");
		}		
		if (Levels[0].SceneName == "Room1X") {
			PlayerPrefs.SetInt ("s1X", temp_D);
			temp_D = temp_D + PlayerPrefs.GetInt ("s1");
		}
			DistanceText.text = temp_D.ToString () + " meters";

		SoundParent = P1.transform.parent.GetComponent<Animation> ();
		// A "Sound" value of 1 means on. A missing key defaults to on and is saved as 1.
		if (PlayerPrefs.HasKey ("Sound")) {
			if (PlayerPrefs.GetInt ("Sound") == 1) {
				P1.sprite = SoundOn;
				P2.sprite = SoundOff;
				AudioListener.pause = false;
			} else {
				P2.sprite = SoundOn;
				P1.sprite = SoundOff;
				AudioListener.pause = true;
			}
		} else {
			PlayerPrefs.SetInt ("Sound", 1);
			P1.sprite = SoundOn;
			P2.sprite = SoundOff;
			AudioListener.pause = false;
		}
	}

	public void SoundButton(){
		// soundAccess ignores further presses until the 0.5 s coroutine finishes.
		if (soundAccess) {
			soundAccess = false;
			StartCoroutine (_SoundButton());
		}
	}

	public void RateGame()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordeRia.SmashWay");
		// The "rated" key stops the popup from appearing at later launches.
		PlayerPrefs.SetInt ("rated", 1);
		RateImage.SetActive (false);
		GameObject.Find("Main Camera").GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = false;
		ImageMove.raycastTarget = true;
	}

	public void RateLater()
	{
		// Setting -30 delays the popup. Start must increment the counter 34 times before it
		// exceeds 3 again.
		PlayerPrefs.SetInt ("ratedCount", -30);
		RateImage.SetActive (false);
		GameObject.Find("Main Camera").GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = false;
		ImageMove.raycastTarget = true;
	}

	public void ChangeModeButton(){
		StartCoroutine (ChangeMode());
	}

	IEnumerator ChangeMode()
	{
		// Uses the same load sequence as a level tile: animation, sound, a 1 s wait, then an async
		// load.
		GetComponent<Animation> ().Play ("LoadScreen");
		this.GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds (1f);
		UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(NameOfModeN);
	}

	IEnumerator _SoundButton()
	{
		// Saves the state it is about to switch to, so a paused listener stores 1 before it
		// unpauses.
		if (AudioListener.pause) {
			PlayerPrefs.SetInt ("Sound", 1);
		} else {
			PlayerPrefs.SetInt ("Sound", 0);
		}
		AudioListener.pause = !AudioListener.pause;
		// Alternates the In and Out animations, starting with In. The choice tracks presses, not
		// the saved sound state.
		if (SoundAnimController) {
			SoundParent.PlayQueued ("SoundAnimIn");
		} else {
			SoundParent.PlayQueued ("SoundAnimOut");
		}
		SoundAnimController = !SoundAnimController;
		yield return new WaitForSeconds(0.5f);
		soundAccess = true;
	}

	public void ExitButton(){
		Application.Quit ();
	}

	public void Social()
	{
		GetComponent<Animation> ().Play ("UI Social");
	}

	public void SocialDorderia()
	{
		Application.OpenURL("http://studio.example/");
	}
	public void SocialYoutube()
	{
		Application.OpenURL("https://video.example/channel");
	}
	public void SocialInstagram()
	{
		Application.OpenURL("https://photos.example/profile");
	}

}
