/*
 * Test-side helpers that reset the static engine state, build a scene named Test from a callback,
 * advance frames, fake touches and capture console output, plus Room, which builds the larger set
 * of named objects the level scripts look up. Load stores the callback in build and then loads
 * Test; the handler added in the static constructor calls build only for that scene name, so build
 * must be set before the load starts. The engine state reset here is static, which is why the
 * assembly attribute turns off parallel test runs.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The host's part for the tests: a fresh scene built in code, frames, touches, printed output.</summary>
static class Host
{
	static Action build;

	static Host()
	{
		SceneManager.sceneLoaded += (scene, mode) => { if (scene.name == "Test") { build(); } };
	}

	/// <summary>
	/// Resets what an earlier test may have changed; gravity goes to zero so bodies move only by
	/// velocities a test gives them. Pass keepPrefs to carry saved values into the new scene.
	/// </summary>
	public static void Load(Action fill, bool keepPrefs = false)
	{
		if (!keepPrefs) { PlayerPrefs.DeleteAll(); }
		Time.timeScale = 1;
		AudioListener.volume = 1;
		AudioListener.pause = false;
		Application.isPlaying = true;
		Input.touches = new Touch[0];
		Input.mouseHeld = false;
		Physics.gravity = new Vector3(0, 0, 0);
		build = fill;
		SceneManager.LoadScene("Test");
	}

	public static void Step(int frames = 1) { Engine.Step(frames); }

	public static string Scene { get { return SceneManager.GetActiveScene().name; } }

	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject g = new GameObject(name);
		// Parenting comes before localPosition so x, y, z are relative to the parent; in the other
		// order SetParent would keep the world position and shift the local one by the parent's
		// position.
		if (parent != null) { g.transform.SetParent(parent.transform); }
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	public static BoxCollider Box(GameObject g, bool trigger = false)
	{
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.isTrigger = trigger;
		return box;
	}

	public static Sprite Art(string name) { return new Sprite { name = name }; }

	/// <summary>
	/// Reads the arguments as time, value pairs; an odd trailing number is dropped by the integer
	/// division, so Curve(0, 1, 2, 3) gives keys (0, 1) and (2, 3) and Curve(0, 1, 2) only (0, 1).
	/// </summary>
	public static AnimationCurve Curve(params float[] timeValue)
	{
		Keyframe[] keys = new Keyframe[timeValue.Length / 2];
		for (int i = 0; i < keys.Length; i++) { keys[i] = new Keyframe(timeValue[2 * i], timeValue[2 * i + 1]); }
		return new AnimationCurve(keys);
	}

	/// <summary>A touch on the screen where the point stands, seen from a main camera at the origin looking along +Z.</summary>
	public static void Touch(float x = 0, float y = 0, float z = 1)
	{
		// t is the tangent of half the camera's default 60 degree field of view and 1280 by 720
		// the default screen, so this inverts ScreenPointToRay: (0, 0, 1) lands at (640, 360), and
		// x = z * t * 1280 / 720 at the right edge, 1280. The touch is held for two frames, then
		// released for one.
		float t = (float)Math.Tan(Math.PI / 6);
		Input.touches = new[] { new Touch { position = new Vector2(640 + x / z / (t * 1280 / 720) * 640, 360 + y / z / t * 360) } };
		Step(2);
		Input.touches = new Touch[0];
		Step(1);
	}

	public static string Output(Action act)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		// The finally restores the console even when the action throws, so later output still
		// reaches it.
		try { act(); } finally { Console.SetOut(console); }
		return output.ToString();
	}
}

/// <summary>What BaseSystem, GameUI, ShotCentre and CrashFull look up by name, around a camera at the origin.</summary>
class Room
{
	public GameObject cam, listener, ui, pyramides;
	public Animation rig;
	public BaseSystem run;
	public ShotCentre shot;
	public AudioCentre audio;

	public Room(int time = 60, float speed = 0.1f, int distance = 1000, bool echo = false)
	{
		audio = Host.Obj("Audio").AddComponent<AudioCentre>();
		// Gives each public AudioClip field, and each AudioClip[] field as a one-element array, a
		// clip named after the field, so a test can tell which clip was picked.
		foreach (FieldInfo f in typeof(AudioCentre).GetFields())
		{
			if (f.FieldType == typeof(AudioClip)) { f.SetValue(audio, new AudioClip { name = f.Name }); }
			if (f.FieldType == typeof(AudioClip[])) { f.SetValue(audio, new[] { new AudioClip { name = f.Name } }); }
		}
		GameObject parent = Host.Obj("Parent of Camera");
		parent.AddComponent<AudioSource>();
		rig = parent.AddComponent<Animation>();
		cam = Host.Obj("Main Camera", parent);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		Host.Box(cam, true);
		cam.AddComponent<AudioSource>();
		cam.AddComponent<Animation>();
		listener = Host.Obj("Listener", cam, 0, 0, -1);
		listener.tag = "Listener";
		Host.Box(listener, true);
		listener.AddComponent<AudioSource>();
		listener.AddComponent<CrashFull>();
		ui = Host.Obj("UI");
		ui.AddComponent<AudioSource>();
		ui.AddComponent<Animation>();
		GameUI gameUI = ui.AddComponent<GameUI>();
		gameUI.Scene_is = "Room1";
		gameUI.Next_is = "Room2";
		gameUI.Menu_is = "Menu";
		// The two time readouts get Text, every other entry an Image; each also has Animation and
		// AudioSource.
		foreach (string name in new[] { "Pause", "Time Info s", "Time Info ms", "Time Element", "Energy Less", "Lose Pyramide", "Way", "Screen Collision" })
		{
			GameObject g = Host.Obj(name, ui);
			g.AddComponent<Animation>();
			g.AddComponent<AudioSource>();
			if (name.StartsWith("Time Info")) { g.AddComponent<Text>(); } else { g.AddComponent<Image>(); }
		}
		Host.Obj("Admob").AddComponent<MIRETRA_Interstitial>();
		pyramides = Host.Obj("Pyramides");
		Host.Obj("Modules");
		run = cam.AddComponent<BaseSystem>();
		run.Echo = echo;
		run.AudioManager = audio;
		run.ListenerObj = listener;
		run.Max_speed = new[] { speed };
		run.Distance_activate = new[] { 1e9f };
		run.Distance_of = distance;
		run._Time = time;
		run.Add_pyramide = 3;
		run.Delete_collision = 5;
		run.Del_Objects = 2;
		run.Text_of_add = new[] { Label("Add 1"), Label("Add 2") };
		run.Text_of_del = new[] { Label("Del 1"), Label("Del 2") };
		run.SpeedParticle = cam.AddComponent<ParticleSystem>();
		run.StarsRender = Host.Obj("Stars", ui).AddComponent<Image>();
		run.Stars_1 = Host.Art("1");
		run.Stars_2 = Host.Art("2");
		run.Stars_3 = Host.Art("3");
		shot = cam.AddComponent<ShotCentre>();
		shot.ShotInputLayer = ~0;
		shot.Other_force = 1;
		shot.Explosions = new[] { Blast(null, false).gameObject, Blast(null, false).gameObject };
	}

	Animation Label(string name)
	{
		GameObject g = Host.Obj(name, ui);
		g.AddComponent<Text>();
		return g.AddComponent<Animation>();
	}

	public Explosion Blast(GameObject parent, bool ofPyramid)
	{
		GameObject g = Host.Obj("Explosion", parent);
		g.AddComponent<AudioSource>();
		Explosion e = g.AddComponent<Explosion>();
		e.ExplosionForce = 10;
		e.Multi_radius = 1;
		e.AudioManager = audio;
		e.ExplosionOfPyramide = ofPyramid;
		// One particle system fills all five effect fields.
		e.Sparks_full = e.Sparks_small = e.Smoke_in = e.Smoke_out = e.Trails_black = Host.Obj("Particles", g).AddComponent<ParticleSystem>();
		return e;
	}

	/// <summary>A pyramid in its group, its explosion beside it and two sets of two shards under Pyramides.</summary>
	public CrashFull Pyramid(float x, float y, float z)
	{
		GameObject group = Host.Obj("Group", pyramides, x, y, z);
		GameObject p = Host.Obj("Pyramid", group);
		p.tag = "ShotPyramide";
		p.AddComponent<MeshRenderer>();
		p.AddComponent<MeshCollider>();
		p.AddComponent<Rigidbody>().isKinematic = true;
		CrashFull crash = p.AddComponent<CrashFull>();
		crash.Is_pyramide = true;
		crash.FullObject = p;
		crash.ReflectionObject = Host.Obj("Reflection", p).AddComponent<MeshRenderer>();
		crash.Explosion = Blast(group, true).gameObject;
		crash.Explosion.SetActive(false);
		crash.ShardsPrefabs = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			// The shard sets hang under Pyramides rather than the group and start inactive; each
			// holds two kinematic unit boxes at local x 0 and 1.
			GameObject set = crash.ShardsPrefabs[i] = Host.Obj("Shards", pyramides);
			ResetPyramide reset = set.AddComponent<ResetPyramide>();
			reset.Shards = new Transform[2];
			for (int k = 0; k < 2; k++)
			{
				GameObject shard = Host.Obj("Shard", set, k);
				shard.AddComponent<Rigidbody>().isKinematic = true;
				Host.Box(shard);
				reset.Shards[k] = shard.transform;
			}
			set.SetActive(false);
		}
		CollisionFullCrash hard = p.AddComponent<CollisionFullCrash>();
		hard.minForce = 5;
		hard.TransEvents = crash;
		return crash;
	}

	public GameObject Obstacle(string tag, float x, float y, float z)
	{
		GameObject o = Host.Obj("Obstacle", null, x, y, z);
		o.tag = tag;
		// Unlike the pyramid's, an obstacle's body is not kinematic.
		o.AddComponent<Rigidbody>();
		Host.Box(o);
		return o;
	}
}
