// The start: the host's part that Unity would do. It builds in code the scenes the scripts load by
// name, with blank placeholder art (sprites and clips that have only a name), runs the frames and
// plays through with scripted input as a player would, printing what happens.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
	static readonly List<KeyValuePair<Func<bool>, Func<string>>> watches = new List<KeyValuePair<Func<bool>, Func<string>>>();
	static BaseSystem run;
	static int frames;

	static void Main()
	{
		UnityEngine.Random.InitState(7);
		SceneManager.sceneLoaded += (scene, mode) =>
		{
			Console.WriteLine("Scene loaded: " + scene.name);
			watches.Clear();
			if (scene.name == "Splash") { Splash(); }
			if (scene.name == "Menu") { Menu(); }
			if (scene.name == "Room1") { Room(); }
		};
		SceneManager.LoadScene("Splash");
		Run(400, () => Active("Menu"));
		Run(230);
		Console.WriteLine("Player taps room 1");
		Input.mousePosition = new Vector3(640, 360, 0);
		Input.mouseHeld = true;
		Run(3);
		Input.mouseHeld = false;
		Run(200, () => Active("Room1"));
		Run(60);
		Console.WriteLine("Player touches the pyramid ahead");
		Touch();
		Run(100);
		Console.WriteLine("Player touches the obstacle ahead");
		Touch();
		Run(5000, () => run.StarsRender.sprite != null);
		Run(250);
		Console.WriteLine("Player presses the finish menu button");
		GameObject.Find("UI").GetComponent<GameUI>().fMenu();
		Run(100, () => Active("Menu"));
		Run(2);
	}

	static bool Active(string scene) { return SceneManager.GetActiveScene().name == scene; }

	static void Watch(Func<bool> happened, Func<string> say) { watches.Add(new KeyValuePair<Func<bool>, Func<string>>(happened, say)); }

	/// <summary>Runs frames until the condition holds, printing what the watches see and a line each game second in a room.</summary>
	static void Run(int count, Func<bool> until = null)
	{
		for (int i = 0; i < count && (until == null || !until()); i++)
		{
			Engine.Step();
			frames++;
			foreach (KeyValuePair<Func<bool>, Func<string>> w in watches.ToArray())
			{
				if (w.Key())
				{
					watches.Remove(w);
					Console.WriteLine(w.Value());
				}
			}
			if (run != null && run.StarsRender.sprite == null && frames % 50 == 0)
			{
				Console.WriteLine("  {0} s left, {1:F0} m, speed {2:F1} m/s", run._Time, run.Distance_current, run.Current_speed * 50);
			}
		}
	}

	static void Touch()
	{
		Input.touches = new[] { new Touch { position = new Vector2(640, 360) } };
		Run(3);
		Input.touches = new Touch[0];
		Run(1);
	}

	static GameObject Child(string name, GameObject parent, Vector3 at = default(Vector3))
	{
		GameObject g = new GameObject(name);
		g.transform.SetParent(parent.transform);
		g.transform.localPosition = at;
		return g;
	}

	static T Add<T>(GameObject g) where T : Component, new() { return g.AddComponent<T>(); }

	static Sprite Art(string name) { return new Sprite { name = name }; }

	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	static AnimationCurve Curve(params float[] timeValue)
	{
		Keyframe[] keys = new Keyframe[timeValue.Length / 2];
		for (int i = 0; i < keys.Length; i++) { keys[i] = new Keyframe(timeValue[2 * i], timeValue[2 * i + 1]); }
		return new AnimationCurve(keys);
	}

	static BoxCollider Box(GameObject g, Vector3 size, bool trigger)
	{
		BoxCollider box = Add<BoxCollider>(g);
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	static void Splash()
	{
		GameObject splash = new GameObject("Splash");
		View view = Add<View>(splash);
		view.view = Add<Image>(splash);
		view.NameOfNextScene = "Menu";
		Watch(() => view.view.color.a < 1, () => "Splash image fades out");
	}

	static void Menu()
	{
		GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.transform.position = new Vector3(0, 0, -10);
		Add<Camera>(cam);
		Add<UnityStandardAssets.ImageEffects.BlurOptimized>(cam).enabled = false;
		GameObject ui = new GameObject("UI");
		Add<Animation>(ui);
		Add<AudioSource>(ui);
		UIofMenu menu = Add<UIofMenu>(ui);
		menu.Stars_1 = Art("1 star");
		menu.Stars_2 = Art("2 stars");
		menu.Stars_3 = Art("3 stars");
		menu.NameOfModeN = "Menu X";
		menu.SoundOn = Art("Sound on");
		menu.SoundOff = Art("Sound off");
		GameObject sound = Child("Sound", ui);
		Add<Animation>(sound);
		menu.P1 = Add<Image>(Child("P1", sound));
		menu.P2 = Add<Image>(Child("P2", sound));
		menu.DistanceText = Add<Text>(Child("Distance", ui));
		menu.RateImage = Child("Rate", ui);
		menu.RateImage.SetActive(false);
		menu.ImageMove = Add<Image>(Child("Move", ui));
		MoveCamera mover = Add<MoveCamera>(Child("Drag", ui));
		mover.CameraTransform = cam.transform;
		mover.X_Limites = new Vector2(0, 4);
		mover.convertToWorld = 0.01f;
		mover.maxDelta = 0.5f;
		menu.Levels = new UIofMenu.Rooms[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject room = new GameObject(i.ToString());
			room.transform.position = new Vector3(i * 4, 0, 0);
			GameObject image = Child("Room Image", room);
			Box(image, new Vector3(3, 2, 0.2f), false);
			Add<AudioSource>(image);
			LevelTouch touch = Add<LevelTouch>(image);
			touch.LimitedTime = 0.5f;
			touch.LimitedScreenPercent = 0.05f;
			menu.Levels[i] = new UIofMenu.Rooms { SceneName = "Room" + (i + 1), LevelImage = Add<SpriteRenderer>(image), StarsOnLevel = Add<SpriteRenderer>(Child("Stars", room)), GlowImage = Add<SpriteRenderer>(Child("Glow", room)) };
		}
		GameObject logo = new GameObject("Logo");
		MenuA flash = Add<MenuA>(logo);
		flash.a1 = Add<Image>(Child("Logo light 1", logo));
		flash.a2 = Add<Image>(Child("Logo light 2", logo));
		flash.a1.color = flash.a2.color = new Color(1, 1, 1, 0);
		Add<AudioSource>(flash.a1.gameObject);
		flash.Signal = Clip("Signal");
		UIofMenu.Rooms[] levels = menu.Levels;
		Watch(() => menu.DistanceText.text != "", () => string.Format("Menu: room 1 {0}, room 2 {1}, {2}, sound {3}", Stars(levels[0]), levels[1].GlowImage.color.a < 1 ? "locked" : "open, " + Stars(levels[1]), menu.DistanceText.text, AudioListener.pause ? "off" : "on"));
		Watch(() => flash.a1.color.a > 0 && flash.a2.color.a > 0, () => "Logo flash: Signal plays, both lights on, fading");
		Watch(() => ui.GetComponent<Animation>().IsPlaying("LoadScreen"), () => "Load screen for " + levels[0].SceneName);
	}

	static string Stars(UIofMenu.Rooms room) { return room.StarsOnLevel.sprite == null ? "no stars" : room.StarsOnLevel.sprite.name; }

	static void Room()
	{
		AudioCentre audio = Add<AudioCentre>(new GameObject("Audio"));
		foreach (FieldInfo f in typeof(AudioCentre).GetFields())
		{
			if (f.FieldType == typeof(AudioClip)) { f.SetValue(audio, Clip(f.Name)); }
			if (f.FieldType == typeof(AudioClip[])) { f.SetValue(audio, new[] { Clip(f.Name) }); }
		}
		GameObject rig = new GameObject("Parent of Camera");
		Add<AudioSource>(rig);
		Animation shake = Add<Animation>(rig);
		GameObject cam = Child("Main Camera", rig);
		cam.tag = "MainCamera";
		Add<Camera>(cam);
		Box(cam, new Vector3(2, 2, 1), true);
		Add<AudioSource>(cam);
		Add<Animation>(cam);
		Box(Child("Camera Body", cam), new Vector3(2, 2, 1), true).tag = "Camera";
		GameObject listener = Child("Listener", cam, new Vector3(0, 0, -1));
		listener.tag = "Listener";
		Box(listener, new Vector3(20, 20, 0.5f), true);
		Add<AudioSource>(listener);
		Add<CrashFull>(listener);

		GameObject ui = new GameObject("UI");
		Add<AudioSource>(ui);
		Add<Animation>(ui);
		GameUI gameUI = Add<GameUI>(ui);
		gameUI.Scene_is = "Room1";
		gameUI.Next_is = "Room2";
		gameUI.Menu_is = "Menu";
		gameUI.To_pause = Clip("To pause");
		gameUI.To_from_pause = Clip("From pause");
		GameObject pause = Child("Pause", ui);
		Add<Image>(pause);
		Add<AudioSource>(pause);
		GameObject seconds = Child("Time Info s", ui);
		Add<Text>(seconds);
		Add<Animation>(seconds);
		Add<AudioSource>(seconds);
		Add<Text>(Child("Time Info ms", ui));
		foreach (string name in new[] { "Time Element", "Energy Less", "Lose Pyramide", "Way" })
		{
			GameObject g = Child(name, ui);
			Add<Image>(g);
			Add<Animation>(g);
		}
		Add<Animation>(Child("Screen Collision", ui));
		GameObject tutorial = Child("Tutorial", ui);
		Add<Image>(tutorial).color = new Color(1, 1, 1, 0);
		StudyOfPlayer study = Add<StudyOfPlayer>(tutorial);
		study.Slabs = Art("Slabs hint");
		study.Collision_spr = Art("Collision hint");
		Add<MIRETRA_Interstitial>(new GameObject("Admob"));
		GameObject pyramides = new GameObject("Pyramides");
		GameObject modules = new GameObject("Modules");

		run = Add<BaseSystem>(cam);
		run.AudioManager = audio;
		run.ListenerObj = listener;
		run.Max_speed = new[] { 0.25f, 0.35f };
		run.Distance_activate = new[] { 150f, 1000f };
		run.Speed_up = 0.002f;
		run.Distance_of = 400;
		run._Time = 60;
		run.Add_pyramide = 3;
		run.Delete_collision = 5;
		run.Del_Objects = 2;
		run.Text_of_add = new[] { Label("Add 1", ui), Label("Add 2", ui) };
		run.Text_of_del = new[] { Label("Del 1", ui), Label("Del 2", ui) };
		run.SpeedParticle = Add<ParticleSystem>(Child("Speed", cam));
		run.FinishedClip = Clip("Finished");
		run.StarsRender = Add<Image>(Child("Stars", ui));
		run.Stars_1 = Art("1 star");
		run.Stars_2 = Art("2 stars");
		run.Stars_3 = Art("3 stars");
		ShotCentre shot = Add<ShotCentre>(cam);
		shot.ShotInputLayer = 1 << 8;
		shot.Other_force = 1;
		shot.Explosions = new[] { Blast("Explosion 1", audio, false, modules), Blast("Explosion 2", audio, false, modules) };

		GameObject[] shards = new GameObject[2];
		for (int i = 0; i < shards.Length; i++)
		{
			shards[i] = Child("Shards " + (i + 1), pyramides);
			ResetPyramide reset = Add<ResetPyramide>(shards[i]);
			reset.Shards = new Transform[4];
			for (int k = 0; k < reset.Shards.Length; k++)
			{
				GameObject shard = Child("Shard", shards[i]);
				Add<Rigidbody>(shard).isKinematic = true;
				Box(shard, new Vector3(0.3f, 0.3f, 0.3f), false);
				Add<MeshRenderer>(shard);
				reset.Shards[k] = shard.transform;
			}
			shards[i].SetActive(false);
		}
		CrashFull ahead = Pyramid("Pyramid ahead", new Vector3(0, 0, 40), audio, shards, pyramides);
		GameObject holder = Child("Arrow Holder", ahead.transform.parent.gameObject, new Vector3(0, 1.5f, 0));
		ahead.ArrowT = holder.transform;
		StudyOfPlayer arrow = Add<StudyOfPlayer>(ahead.gameObject);
		arrow.Arrow = Child("Arrow", holder);
		Add<SpriteRenderer>(arrow.Arrow).sprite = Art("Arrow");
		Add<Animation>(arrow.Arrow);

		GameObject module1 = Child("Module 1", modules);
		GameObject module2 = Child("Module 2", modules);
		Add<MeshRenderer>(Child("Wall", module2, new Vector3(3, 0, 300)));
		module2.SetActive(false);
		GameObject hint = Child("Hint", module1, new Vector3(0, 0, 20));
		Box(hint, new Vector3(10, 10, 1), true);
		UIinGame hintSign = Add<UIinGame>(hint);
		hintSign.AN = Child("Hint Sign", hint, new Vector3(2, 1, 0));
		Add<SpriteRenderer>(hintSign.AN).sprite = Art("Notify");
		Add<Animation>(hintSign.AN);
		Add<ScrollBehaviour>(Child("Scrolling Wall", module1, new Vector3(-3, 0, 50))).gameObject.AddComponent<MeshRenderer>();
		Add<FlareLookAt>(Child("Flare", module1, new Vector3(2, 2, 60))).gameObject.AddComponent<SpriteRenderer>();
		GameObject valve = Child("Valve", module1, new Vector3(4, 0, 60));
		Rigidbody valveBody = Add<Rigidbody>(valve);
		valveBody.isKinematic = true;
		valveBody.angularVelocity = new Vector3(0, 1, 0);
		AudioSource valveSound = Add<AudioSource>(valve);
		Add<SoundValve>(valve);
		GameObject target = Obstacle("Obstacle", new Vector3(0, 0, 90), module1);
		GameObject inPath = Obstacle("Obstacle in path", new Vector3(0, 0, 175), module1);

		GameObject zone = Child("Platform Zone", module1, new Vector3(0, 0, 110));
		Box(zone, new Vector3(10, 10, 2), true);
		PlatformControl platform = Add<PlatformControl>(zone);
		GameObject deck = Child("Platform", module1, new Vector3(0, -3, 150));
		Add<MeshRenderer>(deck);
		platform.MainObject = deck.transform;
		platform.use_transform = true;
		platform.t_clip_speed = 0.05f;
		platform.t_clip_X = Curve(0, 0, 1, 2);
		platform.t_clip_Y = platform.t_clip_Z = platform.r_clip_X = platform.r_clip_Z = Curve(0, 0);
		platform.t_cycles = new Vector3(2, 0, 0);
		platform.use_rotation = true;
		platform.r_clip_speed = 0.05f;
		platform.r_clip_Y = Curve(0, 0, 1, 90);
		platform.r_cycles = new Vector3(0, 1, 0);
		platform.speedOfPods = 0.05f;
		platform.clip_PodsBack = Curve(0, -0.1f, 1, 0);
		platform.Pyramide_on_this = Pyramid("Pyramid on platform", new Vector3(0, 0, 150), audio, shards, pyramides);
		GameObject pod = Child("Pod", deck, new Vector3(2, 1, 0));
		pod.tag = "ShotPod";
		pod.layer = 8;
		Box(pod, new Vector3(1, 1, 1), false);
		Add<AudioSource>(pod);
		SoundCollision podSound = Add<SoundCollision>(pod);
		podSound.pod = true;
		podSound.AudioManager = audio;
		podSound.ForPods = platform;

		GameObject slabZone = Child("Slab Trigger", module1, new Vector3(0, 0, 200));
		Box(slabZone, new Vector3(10, 10, 2), true);
		TriggerActions act = Add<TriggerActions>(slabZone);
		GameObject slab = Child("Slab", module1, new Vector3(3, 2, 205));
		Add<Rigidbody>(slab).isKinematic = true;
		Box(slab, new Vector3(1, 1, 1), false);
		AudioSource slabSound = Add<AudioSource>(slab);
		Add<Animation>(slab);
		SoundCollision slabHit = Add<SoundCollision>(slab);
		slabHit.slab = true;
		slabHit.AudioManager = audio;
		slabHit.Convertation_force = 1;
		slabHit.Max_force = 10;
		Box(Child("Floor", module1, new Vector3(3, 0.5f, 205)), new Vector3(4, 1, 4), false);
		act.MainObject = slab;
		act.changeIsKinematic = act.add_force = act.NoRandom = act.Use_anim = act.Use_audio = act.Use_sCR = true;
		act.add_Force = new Vector3(0, -4, 0);
		act.AnimationOnObject = new AnimationClip { name = "Slab falls" };
		act.speedCamRot = 10;

		GameObject rope = Child("Rope", module1, new Vector3(-4, 0, 230));
		GameObject begin = Child("Rope Begin", rope, new Vector3(0, 4, 0));
		Add<Rigidbody>(begin).isKinematic = true;
		Add<HingeJoint>(begin).useSpring = true;
		GameObject end = Child("Rope End", rope);
		Add<HingeJoint>(end);
		RopeSystem ropeSystem = Add<RopeSystem>(rope);
		ropeSystem.LineOfRope = Add<LineRenderer>(rope);
		int links = 4;
		ropeSystem.CountOfJoints = links;
		ropeSystem.BeginJoint = begin;
		ropeSystem.InsidePivot = end.transform;

		GameObject gate = Child("Module Gate", module1, new Vector3(0, 0, 260));
		Box(gate, new Vector3(10, 10, 1), true);
		ModuleActions next = Add<ModuleActions>(gate);
		next.DestroyLast = next.ActivateNext = true;
		next.NextModule = module2;

		GameObject lost = platform.Pyramide_on_this.transform.parent.gameObject;
		Transform flare = GameObject.Find("Flare").transform;
		Image overlay = tutorial.GetComponent<Image>();
		Watch(() => valveSound.volume == 0.5f, () => "Valve spins at 1 rad/s: volume and pitch 0.5");
		Watch(() => ropeSystem.LineOfRope.GetPosition(1).y > 0, () => string.Format("Rope hangs {0} links from its begin to its pivot, line drawn through them", links));
		Watch(() => flare.eulerAngles.y != 0, () => "Flare in view turns to face the camera");
		Watch(() => overlay.color.a >= 1, () => "Tutorial overlay shows its first hint");
		Watch(() => hint == null, () => "Hint reached: faded out and removed");
		Watch(() => ahead == null, () => string.Format("Pyramid breaks into shards: {0}s, {1} s left", Shown(run.Text_of_add), run._Time));
		Watch(() => target.GetComponent<Rigidbody>().velocity.z > 0, () => string.Format("Obstacle shot and thrown away: {0}s, {1} s left", Shown(run.Text_of_del), run._Time));
		Watch(() => deck.transform.position.x != 0, () => "Platform starts moving, carrying its pyramid");
		Watch(() => !lost.activeSelf, () => "Pyramid on the platform lost at the Listener");
		Watch(() => shake.IsPlaying("CameraCollision"), () => string.Format("Camera hit by an obstacle: {0}s, {1} s left", Shown(run.Text_of_del), run._Time));
		Watch(() => slabSound.volume != 1, () => string.Format("Slab falls and lands: sound at volume {0:F2}", slabSound.volume));
		Watch(() => cam.transform.eulerAngles.z > 0, () => "Camera turns a full circle");
		Watch(() => module2.activeSelf, () => "Module gate: last module removed, next one shown");
		Watch(() => run.StarsRender.sprite != null, () => string.Format("Finish with {0} s left: {1}, saved Room1D = {2}, Room1Rate = {3:F2}", run._Time, run.StarsRender.sprite.name, PlayerPrefs.GetInt("Room1D"), PlayerPrefs.GetFloat("Room1Rate")));
	}

	static Animation Label(string name, GameObject ui)
	{
		GameObject g = Child(name, ui);
		Add<Text>(g);
		return Add<Animation>(g);
	}

	static string Shown(Animation[] labels)
	{
		foreach (Animation label in labels)
		{
			if (label.IsPlaying("UI Add time") || label.IsPlaying("UI Dell time")) { return label.GetComponent<Text>().text.Trim(); }
		}
		return "";
	}

	static GameObject Obstacle(string name, Vector3 at, GameObject module)
	{
		GameObject o = Child(name, module, at);
		o.tag = "ShotOther";
		o.layer = 8;
		Add<Rigidbody>(o);
		Box(o, new Vector3(1, 1, 1), false);
		Add<MeshRenderer>(o);
		return o;
	}

	static GameObject Blast(string name, AudioCentre audio, bool ofPyramid, GameObject parent)
	{
		GameObject g = Child(name, parent);
		Add<AudioSource>(g);
		Explosion e = Add<Explosion>(g);
		e.ExplosionForce = 10;
		e.Multi_radius = 1;
		e.AudioManager = audio;
		e.ExplosionOfPyramide = ofPyramid;
		e.Sparks_full = Add<ParticleSystem>(Child("Sparks full", g));
		e.Sparks_small = Add<ParticleSystem>(Child("Sparks small", g));
		e.Smoke_in = Add<ParticleSystem>(Child("Smoke in", g));
		e.Smoke_out = Add<ParticleSystem>(Child("Smoke out", g));
		e.Trails_black = Add<ParticleSystem>(Child("Trails", g));
		return g;
	}

	/// <summary>A pyramid group: the pyramid itself and, beside it, its explosion.</summary>
	static CrashFull Pyramid(string name, Vector3 at, AudioCentre audio, GameObject[] shards, GameObject pyramides)
	{
		GameObject group = Child(name, pyramides, at);
		GameObject p = Child("Pyramid", group);
		p.tag = "ShotPyramide";
		p.layer = 8;
		Add<MeshRenderer>(p);
		Add<MeshCollider>(p);
		Add<Rigidbody>(p).isKinematic = true;
		CrashFull crash = Add<CrashFull>(p);
		crash.Is_pyramide = true;
		crash.FullObject = p;
		crash.ReflectionObject = Add<MeshRenderer>(Child("Reflection", p));
		crash.Explosion = Blast("Pyramid Explosion", audio, true, group);
		crash.Explosion.SetActive(false);
		crash.ShardsPrefabs = shards;
		CollisionFullCrash hard = Add<CollisionFullCrash>(p);
		hard.minForce = 5;
		hard.TransEvents = crash;
		return crash;
	}
}
