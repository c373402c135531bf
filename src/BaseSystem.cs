/*
 * Drives a forward-moving run on the main camera. A self-restarting fixed-step coroutine moves the
 * object along z, ramps its speed through staged limits and tracks distance toward a finish. A
 * second self-restarting coroutine counts the time budget down once a second. Pickups and obstacle
 * hits change that budget through EnergyAdd_p and EnergyDel_obj, which also show the pop-up texts.
 * The time_up and finished flags are shared by both loops and the trigger handler, and decide
 * whether the run is going, out of time, or finished, where stars, best distance and best rate go
 * to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class BaseSystem : MonoBehaviour
{
    [Header("Level Parameters")]

    public Vector3 Gravity;

    public bool Echo;

    public AudioCentre AudioManager;

    public GameObject ListenerObj;

    [Header("Base Parameters")]

    public float[] Max_speed;

    /// <summary>
    /// Max_speed and Distance_activate work as stages. Passing the z value in Distance_activate[i]
    /// moves the speed limit on to the next Max_speed entry. Max_speed needs at least one entry and
    /// at least as many entries as Distance_activate.
    /// </summary>
    public float[] Distance_activate;

    /// <summary>
    /// Amount Current_speed moves toward the current stage limit on each fixed step.
    /// </summary>
    public float Speed_up;
    [HideInInspector]
    public float Current_speed;
    /// <summary>
    /// Index of the current stage; it only grows and stops at Distance_activate.Length - 1.
    /// </summary>
    int speed_module;

    /// <summary>
    /// Distance that finishes the run; also the divisor for the Way progress bar.
    /// </summary>
    public int Distance_of;

    /// <summary>
    /// Sum of Current_speed over the steps taken while time remained and before the finish.
    /// </summary>
    [HideInInspector]
    public float Distance_current;

    [HideInInspector]
    public GameObject ListenerOf;

    /// <summary>
    /// _Time is the remaining whole seconds. Pickups add to it and hits subtract, so it can go
    /// below zero after a fatal hit until TimeBack clamps it.
    /// </summary>
    [Header("Time Parameters")]
    public int _Time = 60;
    /// <summary>
    /// Seconds added per pyramid, per obstacle hit, and when EnergyDel_obj is passed 0.
    /// </summary>
    public int Add_pyramide;
	public int Delete_collision;
    public int Del_Objects;

    Text Info_text_s;
    Text Info_text_ms;

    Image Time_image;
    Image Time_less;

    GameObject UI_object;

	/// <summary>
	/// Pools of pop-up texts, used in turn so a new pop-up does not cut off the one before.
	/// </summary>
	public Animation [] Text_of_add;
	public Animation [] Text_of_del;

	int text_add_num = 0;
	int text_del_num = 0;

	AudioClip Less_time;

	AudioClip Up_time;

    /// <summary>
    /// Starting budget, kept as the denominator of the star ratio.
    /// </summary>
    int saved_time;
    /// <summary>
    /// 0 while running, 1 for the single step that runs the end-of-time effects, 2 once they have
    /// run.
    /// </summary>
    int time_up;
    /// <summary>
    /// Set by a fatal hit; it skips the normal time-up sound and camera clip.
    /// </summary>
    bool Must_lose;

    AudioSource Music_of;

    Image Pause;

    /// <summary>
    /// Tracks whether the low-time warning is showing, so its show and hide clips play once per
    /// change.
    /// </summary>
    bool active_less;

	Image Way;
	[HideInInspector]
	public Image LosePyramide;
	Animation Screen_Collision;

    bool finished = false;

    /// <summary>
    /// TimeCollision is a cooldown flag: while it is set, further obstacle triggers are ignored.
    /// </summary>
    [Header("Collision Parameters")]
    bool TimeCollision = false;
    AudioClip Collision_sound;
    AudioClip Collision_sound_less;

    CrashFull ListenerComponent;

    [Header("Other")]
    public ParticleSystem SpeedParticle;

    public AudioClip FinishedClip;

    [Header("Stars")]
    public Image StarsRender;
    public Sprite Stars_1;
    public Sprite Stars_2;
    public Sprite Stars_3;

    void Awake()
    {
        // Awake runs before the Start methods, so the mode is chosen before AudioEdition and
        // Explosion.Start ask AudioManager for clips.
        if (!Echo)
        {
            AudioManager.mode = AudioCentre.Mode.Standart;
        }
        if (Echo)
        {
            AudioManager.mode = AudioCentre.Mode.Echo;
        }
    }

	void Start ()
    {
        Physics.gravity = Gravity;

        // Restores normal time so the WaitForSeconds steps in TimeBack advance from the first
        // second.
        Time.timeScale = 1;

        saved_time = _Time;

		ListenerOf = GameObject.Find ("Listener");
        
        Info_text_s = GameObject.Find("Time Info s").GetComponent<Text>();
        Info_text_ms = GameObject.Find("Time Info ms").GetComponent<Text>();

		Time_image = GameObject.Find("Time Element").GetComponent<Image>();
		Time_less = GameObject.Find ("Energy Less").GetComponent<Image> ();

        Music_of = GameObject.Find("UI").GetComponent<AudioSource>();

        Pause = GameObject.Find("Pause").GetComponent<Image>();

        Way = GameObject.Find ("Way").GetComponent<Image> ();

        ListenerComponent = GameObject.Find("Listener").GetComponent<CrashFull>();

		LosePyramide = GameObject.Find ("Lose Pyramide").GetComponent<Image> ();

		Screen_Collision = GameObject.Find ("Screen Collision").GetComponent<Animation> ();

        // The run starts at 70% of the first stage limit. For example, Max_speed[0] = 1 gives 0.7,
        // which then climbs by Speed_up per step.
        Current_speed = Max_speed [speed_module] * 0.7f;

		// Each loop restarts itself, so starting each one once here keeps exactly one copy of each
		// running.
		StartCoroutine (OwnFixedUpdate ());

        StartCoroutine(TimeBack(1));

        AudioEdition();
	}

	void AudioEdition()
	{
		// Clip 3 becomes the Listener's own sound; the others are cached for the hit, time-up,
		// fatal-hit and low-time sounds used below.
		ListenerObj.GetComponent<AudioSource>().clip = AudioManager.ReturnAudioClip(3);

		Collision_sound = AudioManager.ReturnAudioClip(4);
        Up_time = AudioManager.ReturnAudioClip(5);
        Collision_sound_less = AudioManager.ReturnAudioClip(7);
        Less_time = AudioManager.ReturnAudioClip(8);
	}

    /// <summary>
    /// Runs one step, waits for the next physics step and starts a fresh copy of itself, so it acts
    /// once per fixed step. The move along z runs in every state, so the object keeps gliding while
    /// its speed decays after time-up or the finish.
    /// </summary>
    IEnumerator  OwnFixedUpdate()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + Current_speed);
        
        if (!finished)
        {
            if (time_up == 0)
            {
                Distance_current += Current_speed;

                // With an empty Distance_activate this block is skipped and Current_speed stays at
                // its starting value.
                if (speed_module < Distance_activate.Length)
                {

                    // Example with Distance_activate {100, 300}: passing z = 100 moves the stage
                    // from 0 to 1. The index never passes 1, so the last limit holds to the end.
                    if (transform.position.z > Distance_activate[speed_module] && speed_module < (Distance_activate.Length - 1))
                    {
                        speed_module += 1;
                    }

                    // Example with limit 2, speed 1.8 and Speed_up 0.1: the speed goes 1.9, then
                    // 2.0. If a later stage has a lower limit, the second test steps the speed
                    // back down.
                    if (Current_speed < Max_speed[speed_module])
                    {
                        Current_speed += Speed_up;
                    }

                    if (Current_speed > Max_speed[speed_module])
                    {
                        Current_speed -= Speed_up;
                    }

                }
            }
            else
            {
                // Out of time: speed and music pitch shrink by 1.5% per step, so 1 becomes about
                // 0.22 after 100 steps. Below 0.001 the particles and music stop, while the tiny
                // speed is left as it is.
                if (Current_speed > 0.001f)
                {
                    Current_speed = Current_speed * 0.985f;
                    Music_of.pitch = Music_of.pitch * 0.985f;
                    SpeedParticle.startSize = 0.1f * Music_of.pitch;
                }
                else
                {
                    SpeedParticle.startSize = 0;
                    Music_of.pitch = 0;
                }

                // Moving time_up from 1 to 2 makes this block run once. It stores a better
                // distance, plays the time-up cue unless a fatal hit already did, then shows an
                // interstitial through the component found by name.
                if (time_up == 1)
                {
                    time_up = 2;

                    if (Distance_current > PlayerPrefs.GetInt(Music_of.GetComponent<GameUI>().Scene_is + "D"))
                    {
                        PlayerPrefs.SetInt(Music_of.GetComponent<GameUI>().Scene_is + "D", (int)Distance_current);
                    }

                    if (!Must_lose)
                    {
                        gameObject.transform.parent.GetComponent<AudioSource>().PlayOneShot(Up_time);
                        gameObject.transform.parent.GetComponent<Animation>().Play("CameraTimeUp");
                    }

					GameObject.Find("Admob").GetComponent<MIRETRA_Interstitial>().showInterstitial();
                }
            }
        }
        else
        {
            // After the finish, speed drops by 2.5% and music volume by 3% per step until the
            // speed falls under 0.1, where both are zeroed.
            if (Current_speed > 0.1f)
            {
                Current_speed = Current_speed * 0.975f;
                Music_of.volume = Music_of.volume * 0.97f;
                SpeedParticle.startSize = 0.1f * Music_of.volume;
            }
            else
            {
                SpeedParticle.startSize = 0;
                Current_speed = 0;
                Music_of.volume = 0;
            }
        }

		// Example: 250 of 1000 gives a fill of 0.25. The value goes past 1 on the finishing step.
		Way.fillAmount = Distance_current / Distance_of;

        // The finished flag makes this block run only on the step that first passes Distance_of.
        if (Distance_current > Distance_of && !finished)
        {
                Music_of.GetComponent<Animation>().Play("Finish UI first");
            finished = true;

            GetComponent<AudioSource>().PlayOneShot(FinishedClip);

            StartCoroutine(FinishWaitForSahke());

            // Stars come from the share of the starting time left. With 60 at the start, 50 left
            // gives 0.83 and 3 stars, 30 gives 0.5 and 2 stars, and 20 gives 0.33 and 1 star.
            // Pickups can push the ratio above 1.
            float percentage_of_rate = (float)_Time / (float)saved_time;

            if (percentage_of_rate > 0.8f)
            {
                StarsRender.sprite = Stars_3;
            }
            else
            {
                if (percentage_of_rate > 0.4f)
                {
                    StarsRender.sprite = Stars_2;
                }
                else
                {
                    StarsRender.sprite = Stars_1;
                }
            }

            // The best distance and best rate per scene are stored only when beaten, or directly
            // when no key exists yet.
            if (PlayerPrefs.HasKey(Music_of.GetComponent<GameUI>().Scene_is + "D"))
            {
                if (Distance_current > PlayerPrefs.GetInt(Music_of.GetComponent<GameUI>().Scene_is + "D"))
                {
                    PlayerPrefs.SetInt(Music_of.GetComponent<GameUI>().Scene_is + "D", (int)Distance_current);
                }
            }
            else
            {
                PlayerPrefs.SetInt(Music_of.GetComponent<GameUI>().Scene_is + "D", (int)Distance_current);
            }

            if (PlayerPrefs.HasKey(Music_of.GetComponent<GameUI>().Scene_is + "Rate"))
            {
                if (percentage_of_rate > PlayerPrefs.GetFloat(Music_of.GetComponent<GameUI>().Scene_is + "Rate"))
                {
                    PlayerPrefs.SetFloat(Music_of.GetComponent<GameUI>().Scene_is + "Rate", percentage_of_rate);
                }
            }
            else
            {
                PlayerPrefs.SetFloat(Music_of.GetComponent<GameUI>().Scene_is + "Rate", percentage_of_rate);
            }


        }

        yield return new WaitForFixedUpdate();
        StartCoroutine(OwnFixedUpdate());
    }

    /// <summary>
    /// Starts the finish shake on the parent 3.667 seconds after the finish.
    /// </summary>
    IEnumerator  FinishWaitForSahke()
    {
        yield return new WaitForSeconds(3.667f);
        transform.parent.GetComponent<Animation>().Play("CameraFinishShake");
    }

	/// <summary>
	/// One call covers one second: it takes del_energy off, updates the seconds text, ticks the
	/// tenths label ten times at 0.1 s, then starts the next call.
	/// </summary>
	public IEnumerator TimeBack(int del_energy)
    {
		if (!finished)
		{
		    if (_Time > 0)
		    {
			    _Time -= del_energy;
			    Info_text_s.text = _Time.ToString();

                // Keeps the tenths label just right of the seconds. For example, 45 has two
                // digits, which puts it at the seconds x + 42, while 5 puts it at x + 32.
                Info_text_ms.rectTransform.anchoredPosition = new Vector2(Info_text_s.rectTransform.anchoredPosition.x + 22 + _Time.ToString().Length * 10, Info_text_ms.rectTransform.anchoredPosition.y);

			    // At 10 seconds or less, music is lowered, the warning clip plays once, and a tick
			    // sounds every second.
			    if (_Time <= 10)
			    {
					Music_of.volume = 0.77f;

                    if (!active_less)
                    {
						active_less = true;
						Time_less.GetComponent<Animation>().Play("UI Energy less");
                    }

                    Info_text_s.GetComponent<AudioSource>().PlayOneShot(Less_time);
			    }
			    else
			    {
                    if (active_less)
                    {
						active_less = false;
						Time_less.GetComponent<Animation>().Play("UI Energy upless");
                    }

					Music_of.volume = 1f;
				}

                yield return new WaitForSeconds (0.1f);
					Info_text_ms.text = ".9";

                yield return new WaitForSeconds (0.1f);
					Info_text_ms.text = ".8";

                yield return new WaitForSeconds (0.1f);
					Info_text_ms.text = ".7";

                yield return new WaitForSeconds (0.1f);
					Info_text_ms.text = ".6";

                yield return new WaitForSeconds (0.1f);
					Info_text_ms.text = ".5";

                yield return new WaitForSeconds (0.1f);
					Info_text_ms.text = ".4";

                yield return new WaitForSeconds (0.1f);
					Info_text_ms.text = ".3";

                yield return new WaitForSeconds (0.1f);
					Info_text_ms.text = ".2";

                yield return new WaitForSeconds (0.1f);
					Info_text_ms.text = ".1";

                yield return new WaitForSeconds (0.1f);
					Info_text_ms.text = ".0";

			    StartCoroutine(TimeBack(1));
		    }
		    else
		    {
			    // Out of time, or pushed below zero by a fatal hit: _Time is clamped to 0 and no
			    // further TimeBack is started, so the countdown ends here.
			    ListenerComponent.enabled = false;

			    _Time = 0;
			    Info_text_s.text = _Time.ToString();

                    Info_text_ms.rectTransform.anchoredPosition = new Vector2(Info_text_s.rectTransform.anchoredPosition.x + 22 + _Time.ToString().Length * 10, Info_text_ms.rectTransform.anchoredPosition.y);

			    // A fatal hit has already set time_up, so its time-up effects run once.
			    if (time_up == 0)
			    {
				    Music_of.GetComponent<Animation>().Play("UI Time is up");
				    time_up = 1;
			    }
		    }
		}
	}

	public void AddPyramide()
    {
        StartCoroutine(EnergyAdd_p());
    }

	/// <summary>
	/// Adds time without checking finished or time_up. The pool index moves before use, so with 3
	/// texts the order is 1, 2, 0, 1.
	/// </summary>
	public IEnumerator EnergyAdd_p()
	{
		_Time += Add_pyramide;

		text_add_num++;
		if (text_add_num >= Text_of_add.Length) {text_add_num = 0;}

		Text_of_add [text_add_num].GetComponent<Text> ().text = "+" + Add_pyramide.ToString () + " ";

		Text_of_add [text_add_num].Play ("UI Add time");

		// CrossFadeQueued lets the pulse wait behind a clip that is still playing instead of
		// cutting it.
		Info_text_s.GetComponent<Animation>().CrossFadeQueued("UI Energy add");
		Time_image.GetComponent<Animation>().CrossFadeQueued("UI Energy add");

        yield return new WaitForFixedUpdate();
    }

	public void EnergyDel_other(int getTime)
	{
		// After the finish, outside deductions are dropped; hits pass through OnTriggerEnter,
		// which has its own guard.
		if (!finished) {
			StartCoroutine (EnergyDel_obj (getTime));
		}
	}


	/// <summary>
	/// del_time is encoded. 0 means Del_Objects, shown at size 27. A negative value means its
	/// magnitude at size 26. A positive value, as used by obstacle hits, is shown at size 35.
	/// </summary>
	public IEnumerator EnergyDel_obj(int del_time)
    {
		text_del_num++;
		if (text_del_num >= Text_of_del.Length) {text_del_num = 0;}

		if (del_time == 0)
		{
			Text_of_del [text_del_num].GetComponent<Text> ().fontSize = 27;

			del_time = Del_Objects;
		}
        else
        {
            // Example: -3 deducts 3 and plays the lose-pyramid clip, while -1 deducts 1 without
            // it.
            if (del_time < 0)
            {
				del_time = -del_time;

                Text_of_del[text_del_num].GetComponent<Text>().fontSize = 26;

                if (del_time != 1)
                {
					LosePyramide.GetComponent<Animation> ().Play ("UI Lose Pyramide");
                }
            }
            else
            {
				Text_of_del [text_del_num].GetComponent<Text> ().fontSize = 35;
            }
        }

		// No clamp here; a negative result is set to 0 by the next TimeBack call.
		_Time -= del_time;


		Text_of_del [text_del_num].GetComponent<Text> ().text = "-" + del_time.ToString () + " ";

		Text_of_del [text_del_num].Play ("UI Dell time");

		Info_text_s.GetComponent<Animation>().CrossFadeQueued("UI Energy del");

		Time_image.GetComponent<Animation>().CrossFadeQueued("UI Energy del");

		yield return null;
    }


    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "ShotOther"||other.gameObject.tag == "ShotPod"||other.gameObject.tag == "OnlyShot"||other.gameObject.tag == "ShotPendulumn" || other.gameObject.tag == "ShotPendulumnZ")
        {
		    // A hit counts only outside the cooldown, while time remains and before the finish.
		    if (!TimeCollision && time_up == 0 && !finished)
		    {
			    TimeCollision = true;

			    // A hit costs Delete_collision and is survived only when more time than that
			    // remains. With a cost of 5, 6 seconds leaves 1, while 5 seconds ends the run.
			    if (_Time > Delete_collision)
			    {
				    StartCoroutine (CollisionIn());
			    }
			    else
			    {
				    // Fatal hit: time is zeroed, the pause button stops taking clicks, and the
				    // pop-up still shows the full cost, leaving _Time negative until TimeBack
				    // clamps it. Setting time_up to 1 here makes OwnFixedUpdate run its end step
				    // and TimeBack skip its own. TimeCollision is never cleared on this path.
				    _Time = 0;

				    Must_lose = true;

				    Pause.raycastTarget = false;

				    StartCoroutine (EnergyDel_obj(Delete_collision));

				    transform.parent.GetComponent<AudioSource>().PlayOneShot(Collision_sound_less);
				    transform.parent.GetComponent<Animation>().Play("CameraTimeUpColl");
				    Screen_Collision.Play ("UI Collision");

                    Music_of.GetComponent<Animation>().Play("UI Time is up");
                    time_up = 1;

			    }
		    }
        }
    }

    IEnumerator CollisionIn()
    {
		StartCoroutine (EnergyDel_obj(Delete_collision));

		transform.parent.GetComponent<AudioSource>().PlayOneShot(Collision_sound);
		transform.parent.GetComponent<Animation>().Play("CameraCollision");
		Screen_Collision.Play ("UI Collision");

        // The two-second wait is the cooldown before another hit can count.
        yield return new WaitForSeconds(2f);
        TimeCollision = false;
    }

    public void CamRotation(float speed)
    {
        StartCoroutine(camRotationProcess(speed));
    }

    /// <summary>
    /// Turns the object one full turn about z, one step per fixed step. It eases in over the first
    /// 5 degrees and out over the last 5.
    /// </summary>
    IEnumerator camRotationProcess(float speed)
    {
        float reserve = 360;
        float sSpeed = speed;

        int n = 0;

        GetComponent<Animation>().Stop();

        while (reserve > 0)
        {
            // The turn is cut short only when the run is finished, time is at zero and the speed
            // is at zero.
            if (!finished || _Time > 0 || Current_speed > 0)
            {
                speed = sSpeed;

                // Ease-in example with speed 10: at 360, n is raised from 0 to 1, giving step 2.
                // At 358 the step is 4. Once below 355 the step is the full 10.
                if (reserve >= 355)
                {
                    n = 360 - (int)reserve;
                    if (n == 0) { n = 1; }

                    speed = sSpeed * (n / 5f) ;
                }

                if (reserve <= 5)
                {
                    n = (int)reserve;
                    if (n == 0) { n = 1; }

                    speed = sSpeed * (n / 5f) ;
                }

                transform.eulerAngles += new Vector3(0, 0, speed);

                // reserve counts down by the size of each step, so a negative speed turns the
                // other way over the same 360 degrees. A zero step ends the loop.
                if (speed  != 0)
                {
                    if (speed > 0)
                    {
                        reserve -= (speed );
                    }
                    else
                    {
                        reserve += (speed );
                    }
                }
                else
                {
                    reserve = -1;
                }
            }
            else
            {
                reserve = -1;
            }

            yield return new WaitForFixedUpdate();
        }

        // A normal finish usually overshoots; for example, 4 left with a step of 8 ends at -4. The
        // z angle is then snapped to 0. An abort leaves the angle where it stopped.
        if (reserve != -1)
        {
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 0);
        }
    }
}
