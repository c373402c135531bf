/*
 * Drives pausing, resuming and scene changes from UI buttons, and most public methods play a UI
 * clip on the Pause object's AudioSource before starting a coroutine. Pausing fades this object's
 * pitch and the global volume and may then freeze time. Every other path first sets timeScale and
 * volume back to 1, then animates and loads Scene_is, Next_is or Menu_is.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class GameUI : MonoBehaviour {

	AudioSource WithSound;
	public string Scene_is;
	public string Next_is;
	public string Menu_is;
	[Header("UI Sounds")]
	public AudioClip To_pause;
	public AudioClip To_from_pause;
	AudioSource PlayComponent;

	BaseSystem GetEnergy;
	float pitchSaver;

	void Start () {

		GetEnergy = GameObject.Find("Main Camera").GetComponent<BaseSystem>();
		PlayComponent = GameObject.Find("Pause").GetComponent<AudioSource>();

		AudioListener.volume = 1;

		WithSound = GetComponent<AudioSource>();
		pitchSaver = WithSound.pitch;
	}

	public void Pause(){

		// Pausing is ignored while BaseSystem._Time is 2 or less.
		if (GetEnergy._Time > 2){
			PlayComponent.PlayOneShot(To_pause);
			StartCoroutine(cPause());
		}

	}

	IEnumerator cPause(){
		GetComponent<Animation>().Play("Pause On");
		// Each fixed step lowers pitch by 0.14 and global volume by 0.05, so from pitch 1 it takes
		// 7 steps, ending near 0.02 with volume at 0.65.
		while (WithSound.pitch > 0.14f){
			if (WithSound.pitch >= 0.14f){
				WithSound.pitch -= 0.14f;
				AudioListener.volume -= 0.05f;
			}
			yield return new WaitForFixedUpdate();
		}
		// Time freezes only when Distance_current is more than 10 below Distance_of; otherwise
		// play goes on at the lowered pitch and volume.
		if (GetEnergy.Distance_current < GetEnergy.Distance_of - 10){
			WithSound.pitch = 0;
			System.GC.Collect();
			yield return new WaitForFixedUpdate();
			// Nothing waits after this line, because fixed steps stop at timeScale 0 and a later
			// WaitForFixedUpdate would never resume.
			Time.timeScale = 0;
			AudioListener.volume = 0;
		}

	}

	public void Continue(){
		PlayComponent.PlayOneShot(To_from_pause);
		StartCoroutine(cContinue());
	}

	IEnumerator cContinue(){
		Time.timeScale = 1;
		AudioListener.volume = 1f;
		GetComponent<Animation>().Play("Pause Continue");
		// Pitch climbs 0.05 per fixed step until it reaches 1, then is set back to the pitch saved
		// in Start.
		while (WithSound.pitch < 1f){
			if (WithSound.pitch < 1f){
				WithSound.pitch += 0.05f;
			}
			yield return new WaitForFixedUpdate();
		}
		WithSound.pitch = pitchSaver;
	}

	public void Reset(){
		PlayComponent.pitch = 1.1f;
		PlayComponent.PlayOneShot(To_from_pause);
		StartCoroutine(cReset());
	}

	IEnumerator cReset(){
		// WaitForSeconds uses scaled time, so timeScale must be 1 before the 0.4 s wait, or a load
		// made from a frozen pause would never happen.
		Time.timeScale = 1;
		AudioListener.volume = 1;
		GetComponent<Animation>().GetComponent<Animation>().Play("Pause Other");
		yield return new WaitForSeconds(0.4f);
		SceneManager.LoadScene(Scene_is);
	}

	public void fReset(){
		PlayComponent.pitch = 1.1f;
		PlayComponent.PlayOneShot(To_from_pause);
		StartCoroutine(fcReset());
	}
	
	IEnumerator fcReset(){
		Time.timeScale = 1;
		AudioListener.volume = 1;
		GetComponent<Animation>().GetComponent<Animation>().Play("Finish Other");
		yield return new WaitForSeconds(0.4f);
		SceneManager.LoadScene(Scene_is);
	}

	public void Next(){
		PlayComponent.pitch = 1.1f;
		PlayComponent.PlayOneShot(To_from_pause);
		StartCoroutine(cNext());
	}
	
	IEnumerator cNext(){
		Time.timeScale = 1;
		AudioListener.volume = 1;
		GetComponent<Animation>().GetComponent<Animation>().Play("Finish Other");
		yield return new WaitForSeconds(0.4f);
		SceneManager.LoadScene(Next_is);
	}

	public void Menu(){
		PlayComponent.pitch = 1.1f;
		PlayComponent.PlayOneShot(To_from_pause);
		StartCoroutine(cMenu());
	}

	IEnumerator cMenu(){
		Time.timeScale = 1;
		AudioListener.volume = 1;
		GetComponent<Animation>().Play("Pause Other");
		yield return new WaitForSeconds(0.4f);
		SceneManager.LoadScene(Menu_is);
	}

	public void fMenu(){
		PlayComponent.pitch = 1.1f;
		PlayComponent.PlayOneShot(To_from_pause);
		StartCoroutine(fcMenu());
	}
	
	IEnumerator fcMenu(){
		Time.timeScale = 1;
		AudioListener.volume = 1;
		GetComponent<Animation>().Play("Finish Other");
		yield return new WaitForSeconds(0.4f);
		SceneManager.LoadScene(Menu_is);
	}

	public void NeedReset(){
		StartCoroutine(cNeedReset());
	}
	
	/// <summary>
	/// Unlike the other scene changes, this plays no UI clip and waits only 0.2 s before reloading
	/// the current scene.
	/// </summary>
	IEnumerator cNeedReset(){
		Time.timeScale = 1;
		AudioListener.volume = 1;
		GetComponent<Animation>().Play("Pause need reset");
		yield return new WaitForSeconds(0.2f);
		SceneManager.LoadScene(Scene_is);
	}

}
