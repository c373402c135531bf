/*
 * Runs the in-room gameplay scripts inside test scenes that Room builds, optionally seeded with
 * obstacles and pyramids. Each test loads through Host.Load, advances frames with Host.Step, and
 * acts through Host.Touch or by calling components directly. It then reads the run's state: the
 * timer _Time, distance, speed and the star sprite. It also reads animation names, saved values
 * and any ad output captured by Host.Output. Together the tests cover the countdown and end of a
 * run, star rates, speed stages, shooting, pyramid breaking and loss, camera hits, explosion
 * forces, moving platforms, triggers, module gates, pause buttons and the audio clip table.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoomTests
{
	[Fact]
	public void TheRunMovesOnCountsDownAndAtTimeUpSlowsSavesAndShowsTheAd()
	{
		Room room = null;
		Host.Load(() =>
		{
			room = new Room(3);
			room.Obstacle("ShotOther", 0, 0, 13);
		});
		Host.Step(40);
		// The way image's fill is the current distance divided by 1000. The timer text reads "2",
		// and the low-energy animation is playing.
		Assert.Equal(0.07f * 41, room.cam.transform.position.z, 3);
		Assert.Equal(room.run.Distance_current / 1000, GameObject.Find("Way").GetComponent<Image>().fillAmount);
		Assert.Equal("2", GameObject.Find("Time Info s").GetComponent<Text>().text);
		Assert.True(GameObject.Find("Energy Less").GetComponent<Animation>().IsPlaying("UI Energy less"));
		// At time-up the interstitial ad is requested, the time-up UI and camera animations play,
		// and the whole distance is saved as Room1D.
		string said = Host.Output(() => Host.Step(130));
		Assert.Contains("interstitial", said);
		Assert.True(room.ui.GetComponent<Animation>().IsPlaying("UI Time is up"));
		Assert.True(room.rig.IsPlaying("CameraTimeUp"));
		Assert.Equal((int)room.run.Distance_current, PlayerPrefs.GetInt("Room1D"));
		float speed = room.run.Current_speed;
		said += Host.Output(() => Host.Step(60));
		Assert.True(room.run.Current_speed < speed * 0.9f);
		// Over the next 60 steps the speed keeps falling below 90% of its time-up value. The ad is
		// still requested only once, and the collision variant of the time-up camera animation is
		// not used because no obstacle caused the end.
		Assert.Single(Regex.Matches(said, "interstitial"));
		Assert.False(room.rig.IsPlaying("CameraTimeUpColl"));
	}

	[Fact]
	public void FinishingGivesStarsByTimeLeftAndKeepsTheBestDistanceAndRate()
	{
		// Each pair is the time left at the finish and the expected star sprite: above 80 gives
		// three stars, above 40 gives two, and 40 gives one. Passing true to Host.Load starts each
		// pass from a fresh load.
		foreach (Tuple<int, string> left in new[] { Tuple.Create(81, "3"), Tuple.Create(80, "2"), Tuple.Create(41, "2"), Tuple.Create(40, "1") })
		{
			Room room = null;
			Host.Load(() => room = new Room(100, 1, 5), true);
			Host.Step(1);
			room.run._Time = left.Item1;
			Host.Step(10);
			Assert.Equal(left.Item2, room.run.StarsRender.sprite.name);
			Assert.True(room.ui.GetComponent<Animation>().IsPlaying("Finish UI first"));
		}
		// The saved rate 0.81 matches the 81 left on the first pass, and later passes with less
		// time left do not overwrite it. The saved distance is 5 units.
		Assert.Equal(0.81f, PlayerPrefs.GetFloat("Room1Rate"));
		Assert.Equal(5, PlayerPrefs.GetInt("Room1D"));
	}

	[Fact]
	public void SpeedClimbsStageByStageAndSwingsAroundEachLimit()
	{
		Room room = null;
		Host.Load(() =>
		{
			room = new Room();
			room.run.Max_speed = new[] { 0.1f, 0.2f };
			// The second stage activates at 1e9, so it never ends and the speed can settle at 0.2.
			room.run.Distance_activate = new[] { 5f, 1e9f };
			room.run.Speed_up = 0.01f;
		});
		Host.Step(10);
		// Speed is checked within ±0.01 of each limit because it overshoots and swings around it
		// instead of stopping exactly on it.
		Assert.InRange(room.run.Current_speed, 0.09f, 0.11f);
		Host.Step(100);
		Assert.InRange(room.run.Current_speed, 0.19f, 0.21f);
	}

	[Fact]
	public void ATouchShootsTheObstacleAheadAtTheCostOfTime()
	{
		Room room = null;
		GameObject obstacle = null;
		Host.Load(() =>
		{
			room = new Room();
			obstacle = room.Obstacle("ShotOther", 0, 0, 5);
		});
		Host.Step(1);
		Host.Touch();
		// The first shot uses explosion slot 1. The blast is placed half a unit in front of the
		// obstacle at z 5, which puts it at 4.5. The shot costs time, and the cost is shown as "-2
		// " in the matching deduction text.
		Explosion blast = room.shot.Explosions[1].GetComponent<Explosion>();
		Assert.Same(obstacle, blast.Touched);
		Assert.Equal(4.5f, blast.transform.position.z, 3);
		Assert.True(blast.Sparks_full.isPlaying);
		Assert.Equal(57, room.run._Time);
		Assert.Equal("-2 ", room.run.Text_of_del[1].GetComponent<Text>().text);
	}

	[Fact]
	public void PendulumsAndPodsCostOneSecondAndTakeTheNextExplosionInTurn()
	{
		Room room = null;
		GameObject pendulum = null, pod = null;
		Host.Load(() =>
		{
			room = new Room();
			pendulum = room.Obstacle("ShotPendulumnZ", 2, 0, 10);
			pod = room.Obstacle("ShotPod", -2, 0, 10);
			pod.AddComponent<AudioSource>();
			PlatformControl platform = Host.Obj("Platform").AddComponent<PlatformControl>();
			platform.MainObject = pod.transform;
			platform.speedOfPods = 0.01f;
			platform.clip_PodsBack = Host.Curve(0, 0, 1, 0);
			SoundCollision sound = pod.AddComponent<SoundCollision>();
			sound.pod = true;
			sound.AudioManager = room.audio;
			sound.ForPods = platform;
		});
		Host.Step(1);
		Host.Touch(2, 0, 10);
		// Each hit costs one second, 58 and then 57, and takes the next explosion in turn: slot 1
		// first, then slot 0. Shooting the pod plays its sound and retags it "OnlyShot".
		Assert.Same(pendulum, room.shot.Explosions[1].GetComponent<Explosion>().Touched);
		Assert.Equal(58, room.run._Time);
		Host.Touch(-2, 0, 10);
		Assert.Same(pod, room.shot.Explosions[0].GetComponent<Explosion>().Touched);
		Assert.Equal(57, room.run._Time);
		Assert.True(pod.GetComponent<AudioSource>().isPlaying);
		Assert.Equal("OnlyShot", pod.tag);
	}

	[Fact]
	public void AShotPyramidBreaksIntoShardsAndAddsTime()
	{
		Room room = null;
		CrashFull pyramid = null;
		Host.Load(() =>
		{
			room = new Room();
			pyramid = room.Pyramid(0, 0, 5);
		});
		Host.Step(1);
		GameObject shards = pyramid.ShardsPrefabs[1];
		// Shooting the pyramid destroys it, adds 3 to the timer (62, shown as "+3 "), activates
		// shard set 1 at the pyramid's z under the pyramides holder, and advances pyramide_index
		// to 1.
		Host.Touch();
		Assert.True(pyramid == null);
		Assert.Equal(62, room.run._Time);
		Assert.Equal("+3 ", room.run.Text_of_add[1].GetComponent<Text>().text);
		Assert.True(shards.activeSelf);
		Assert.Equal(5, shards.transform.position.z, 3);
		Assert.Same(room.pyramides.transform, shards.transform.parent);
		Assert.Equal(1, room.shot.pyramide_index);
	}

	[Fact]
	public void APyramidBreaksOnceByShotOrHardHitAfterItsArrowAndIsLostAtTheListener()
	{
		Room room = null;
		CrashFull shot = null, hit = null, lost = null;
		SpriteRenderer arrow = null;
		Host.Load(() =>
		{
			room = new Room();
			shot = room.Pyramid(0, 5, 10);
			GameObject holder = Host.Obj("Arrow holder", shot.transform.parent.gameObject);
			StudyOfPlayer study = shot.gameObject.AddComponent<StudyOfPlayer>();
			study.Arrow = Host.Obj("Arrow", holder);
			study.Arrow.AddComponent<Animation>();
			arrow = study.Arrow.AddComponent<SpriteRenderer>();
			hit = room.Pyramid(5, 5, 10);
			lost = room.Pyramid(0, 0, 1.5f);
		});
		Host.Step(1);
		shot.CrashToShards(0, room.shot);
		// A second CrashToShards on the same pyramid adds no further time, so it breaks only once.
		shot.CrashToShards(0, room.shot);
		Assert.Equal(62, room.run._Time);
		Host.Step(2);
		// The guide arrow fades over a few steps, and after 30 steps both the pyramid and the
		// arrow are destroyed.
		Assert.True(shot != null && arrow.color.a < 1);
		Host.Step(28);
		Assert.True(shot == null && arrow == null);
		// The pyramid placed at z 1.5 reaches the listener within those steps. Its parent is
		// deactivated, and the loss UI and the listener's sound play.
		Assert.False(lost.transform.parent.gameObject.activeSelf);
		Assert.True(GameObject.Find("Lose Pyramide").GetComponent<Animation>().IsPlaying("UI Lose Pyramide"));
		Assert.True(room.listener.GetComponent<AudioSource>().isPlaying);
		Rigidbody body = hit.GetComponent<Rigidbody>();
		body.velocity = new Vector3(2, -2, 0);
		GameObject rock = Host.Obj("Rock", null, 5, 5, 10);
		Host.Box(rock);
		Host.Step(1);
		// A collision at velocity (2, -2, 0) leaves the pyramid whole. The rock is then moved away
		// and back so that a fresh collision can start at velocity (3, -3, 0), and that one breaks
		// it. A break by impact adds no time, so the timer stays at 62.
		Assert.True(hit.GetComponent<MeshRenderer>().enabled);
		rock.transform.position = new Vector3(50, 0, 0);
		Host.Step(1);
		body.velocity = new Vector3(3, -3, 0);
		rock.transform.position = new Vector3(5, 5, 10);
		Host.Step(1);
		Assert.False(hit.GetComponent<MeshRenderer>().enabled);
		Assert.Equal(62, room.run._Time);
	}

	[Fact]
	public void AnObstacleHittingTheCameraCostsTimeWithShakeAndScreenEffect()
	{
		Room room = null;
		Host.Load(() =>
		{
			room = new Room();
			room.Obstacle("ShotOther", 0, 0, 2);
		});
		Host.Step(30);
		// The obstacle at z 2 reaches the camera within 30 steps. The hit leaves 54 on the timer,
		// plays the shake and the screen effect, and shows the deduction at font size 35.
		Assert.Equal(54, room.run._Time);
		Assert.True(room.rig.IsPlaying("CameraCollision"));
		Assert.True(GameObject.Find("Screen Collision").GetComponent<Animation>().IsPlaying("UI Collision"));
		Assert.Equal(35, room.run.Text_of_del[1].GetComponent<Text>().fontSize);
	}

	[Fact]
	public void HitsWithinTwoSecondsAreFreeAndAHitThatUsesUpTheTimeEndsTheRun()
	{
		Room room = null;
		Host.Load(() =>
		{
			room = new Room(60, 1);
			room.Obstacle("ShotOther", 0, 0, 5);
			room.Obstacle("ShotPendulumn", 0, 0, 20);
			room.Obstacle("ShotPod", 0, 0, 90);
		});
		Host.Step(40);
		// Of three obstacles, the timer only shows one loss of time after 40 steps, in line with
		// the test's claim that hits within two seconds are free.
		Assert.Equal(54, room.run._Time);
		Host.Step(64);
		// With 5 left, the next hit drives the timer to zero or below. That ends the run once,
		// with the collision variant of the time-up camera and the pause button disabled for
		// raycasts.
		room.run._Time = 5;
		string said = Host.Output(() => Host.Step(130));
		Assert.Single(Regex.Matches(said, "interstitial"));
		Assert.True(room.run._Time <= 0);
		Assert.True(room.rig.IsPlaying("CameraTimeUpColl"));
		Assert.False(GameObject.Find("Pause").GetComponent<Image>().raycastTarget);
		Assert.True(room.ui.GetComponent<Animation>().IsPlaying("UI Time is up"));
	}

	[Fact]
	public void ExplosionsPushTheShardsAndThrowTheObstacle()
	{
		Room room = null;
		CrashFull pyramid = null;
		GameObject obstacle = null;
		Host.Load(() =>
		{
			room = new Room();
			pyramid = room.Pyramid(0, 0, 5);
			obstacle = room.Obstacle("ShotOther", 3, 0, 20);
		});
		Host.Step(1);
		Transform[] shards = pyramid.ShardsPrefabs[1].GetComponent<ResetPyramide>().Shards;
		Host.Touch();
		// Each shard is pushed forward in z and spun. A blast on an obstacle moving at -10 in z
		// reverses it to above 5 in y and in z and adds spin.
		Assert.All(shards, s => Assert.True(s.GetComponent<Rigidbody>().velocity.z > 0 && s.GetComponent<Rigidbody>().angularVelocity.magnitude > 0));
		Rigidbody body = obstacle.GetComponent<Rigidbody>();
		body.velocity = new Vector3(0, 0, -10);
		Host.Touch(3, 0, 20);
		Assert.True(body.velocity.y > 5 && body.velocity.z > 5);
		Assert.True(body.angularVelocity.magnitude > 0);
	}

	[Fact]
	public void ReusingAnExplosionDoesNotCompoundItsForce()
	{
		Room room = null;
		GameObject obstacle = null;
		Host.Load(() =>
		{
			room = new Room();
			obstacle = room.Obstacle("ShotOther", 0, 5, 20);
		});
		Host.Step(1);
		Explosion blast = room.shot.Explosions[0].GetComponent<Explosion>();
		float[] lift = new float[2];
		for (int i = 0; i < 2; i++)
		{
			obstacle.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
			blast.transform.position = obstacle.transform.position;
			blast.Touched = obstacle;
			// Both passes zero the velocity and reuse explosion slot 0 with the same argument.
			// Both must give a lift of 20, so the force does not add up across uses.
			blast.inStart(2);
			Host.Step(1);
			lift[i] = obstacle.GetComponent<Rigidbody>().velocity.y;
		}
		Assert.Equal(20, lift[0], 3);
		Assert.Equal(lift[0], lift[1]);
	}

	[Fact]
	public void ThePlatformPlaysItsCurvesBackAndForthCarryingItsPyramid()
	{
		Room room = null;
		Transform deck = null;
		CrashFull pyramid = null;
		Host.Load(() =>
		{
			room = new Room();
			GameObject zone = Host.Obj("Zone", null, 0, 0, -1);
			Host.Box(zone, true);
			PlatformControl platform = zone.AddComponent<PlatformControl>();
			deck = Host.Obj("Deck", null, 0, -3, 10).transform;
			platform.MainObject = deck;
			platform.use_transform = platform.use_rotation = true;
			platform.t_clip_speed = platform.r_clip_speed = 0.1f;
			platform.t_clip_X = Host.Curve(0, 0, 1, 1);
			platform.t_clip_Y = platform.t_clip_Z = platform.r_clip_X = platform.r_clip_Z = Host.Curve(0, 0);
			platform.r_clip_Y = Host.Curve(0, 0, 1, 90);
			platform.t_cycles = new Vector3(2, 0, 0);
			platform.r_cycles = new Vector3(0, 1, 0);
			platform.Pyramide_on_this = pyramid = room.Pyramid(0, 0, 10);
		});
		Host.Step(9);
		// X follows a 0→1 curve for two cycles while Y rotates once to 90. After 9 steps x is
		// between 0.7 and 1, and the pyramid has been reparented under the deck and follows its x.
		Assert.InRange(deck.position.x, 0.7f, 1);
		Assert.Equal(90, deck.eulerAngles.y, 1);
		Assert.Same(deck, pyramid.transform.parent.parent);
		Assert.Equal(deck.position.x, pyramid.transform.position.x, 3);
		Host.Step(30);
		// After 30 more steps the second cycle has brought x back to 0, while the single rotation
		// cycle leaves y at 90.
		Assert.Equal(0, deck.position.x, 2);
		Assert.Equal(90, deck.eulerAngles.y, 1);
	}

	[Fact]
	public void AndTranslateMovesByTheCurveEachStepAndPodsBackResumesThePlatform()
	{
		PlatformControl platform = null;
		Transform deck = null;
		Host.Load(() =>
		{
			GameObject listener = Host.Obj("Listener");
			listener.tag = "Listener";
			Host.Box(listener, true);
			Host.Box(Host.Obj("Zone"), true);
			platform = GameObject.Find("Zone").AddComponent<PlatformControl>();
			deck = Host.Obj("Deck", null, 0, 10).transform;
			platform.MainObject = deck;
			platform.use_transform = platform.andTranslate = true;
			platform.t_clip_speed = 0.25f;
			platform.t_clip_X = Host.Curve(0, 1, 1, 1);
			platform.t_clip_Y = platform.t_clip_Z = Host.Curve(0, 0);
			platform.t_cycles = new Vector3(1, 0, 0);
			platform.speedOfPods = 0.25f;
			platform.clip_PodsBack = Host.Curve(0, 0.5f, 1, 0.5f);
		});
		Host.Step(10);
		// With andTranslate on, the constant x curve adds to the position on each step instead of
		// setting it, reaching 4 after 10 steps.
		Assert.Equal(4, deck.position.x, 3);
		platform.using_transform = false;
		platform.StartCoroutine("MovePods");
		// MovePods tags the deck "OnlyShot" while it runs. When it finishes it restores "ShotPod",
		// has moved the deck to z 2 and turns both transform and rotation play back on.
		Assert.Equal("OnlyShot", deck.tag);
		Host.Step(5);
		Assert.Equal("ShotPod", deck.tag);
		Assert.Equal(2, deck.position.z, 3);
		Assert.True(platform.using_transform && platform.using_rotation);
	}

	[Fact]
	public void ARoomTriggerFiresEachOfItsActionsOnce()
	{
		Room room = null;
		GameObject slab = null, zone = null;
		Host.Load(() =>
		{
			room = new Room();
			slab = Host.Obj("Slab", null, 5);
			slab.AddComponent<Rigidbody>().isKinematic = true;
			slab.AddComponent<Animation>();
			slab.AddComponent<AudioSource>();
			zone = Host.Obj("Trigger", null, 0, 0, 1);
			Host.Box(zone, true);
			TriggerActions act = zone.AddComponent<TriggerActions>();
			act.MainObject = slab;
			act.changeIsKinematic = act.add_force = act.NoRandom = act.Use_anim = act.Use_audio = act.Use_rf = act.Use_sCR = true;
			act.add_Force = new Vector3(0, 0, 3);
			act.add_Torque = new Vector3(0, 1, 0);
			act.add_RelativeTorque = new Vector3(1, 0, 0);
			act.AnimationOnObject = new AnimationClip { name = "Fall" };
			act.Distance = 100;
			act.speedCamRot = 10;
		});
		Host.Step(20);
		Rigidbody body = slab.GetComponent<Rigidbody>();
		Assert.False(body.isKinematic);
		Assert.Equal(new Vector3(0, 0, 3), body.velocity);
		// A force of 3 in z gives that velocity. The world torque (0, 1, 0) and the relative
		// torque (1, 0, 0) add up to angular velocity (1, 1, 0) because the slab is not rotated.
		Assert.Equal(new Vector3(1, 1, 0), body.angularVelocity);
		Assert.True(slab.GetComponent<Animation>().IsPlaying("Fall"));
		Assert.True(slab.GetComponent<AudioSource>().isPlaying);
		// Distance 100 moves the modules, the pyramides holder and the camera parent back by 100
		// in z, and speedCamRot rolls the camera.
		Assert.Equal(-100, GameObject.Find("Modules").transform.position.z);
		Assert.Equal(-100, room.pyramides.transform.position.z);
		Assert.Equal(-100, GameObject.Find("Parent of Camera").transform.position.z);
		Assert.True(room.cam.transform.eulerAngles.z > 0);
		body.velocity = new Vector3(0, 0, 0);
		// Moving the trigger onto the listener after it has fired must not apply force again or
		// keep the roll, so each action runs once and the camera roll returns to 0.
		zone.transform.position = room.listener.transform.position;
		Host.Step(100);
		Assert.False(body.isKinematic);
		Assert.Equal(new Vector3(0, 0, 0), body.velocity);
		Assert.Equal(0, room.cam.transform.eulerAngles.z);
	}

	[Fact]
	public void ModuleGatesRemoveTheLastModuleAndShowOrRemoveTheNextAndATimerMovesItsObject()
	{
		GameObject last = null, next = null, other = null, moved = null;
		Host.Load(() =>
		{
			GameObject cam = Host.Obj("Camera Body");
			cam.tag = "Camera";
			Host.Box(cam, true);
			last = Host.Obj("Module 1");
			Host.Box(Host.Obj("Gate", last), true);
			ModuleActions show = GameObject.Find("Gate").AddComponent<ModuleActions>();
			show.DestroyLast = show.ActivateNext = true;
			show.NextModule = next = Host.Obj("Module 2");
			next.SetActive(false);
			other = Host.Obj("Module 3");
			ModuleActions drop = Host.Box(Host.Obj("Gate 2"), true).gameObject.AddComponent<ModuleActions>();
			drop.DestroyNext = true;
			drop.NextModule = other;
			TriggerActions timer = Host.Obj("Timer").AddComponent<TriggerActions>();
			timer.new_pos = true;
			timer.timeAStart = 1;
			timer.MainObject = moved = Host.Obj("Moved");
			timer.newPosition = new Vector3(0, 7, 0);
		});
		Host.Step(2);
		// Within 2 steps the gates have destroyed the last and the other module and shown the next
		// one. The timer with timeAStart 1 has not moved its object yet, and it does so within 50
		// more steps.
		Assert.True(last == null && other == null);
		Assert.True(next.activeSelf);
		Assert.Equal(new Vector3(0, 0, 0), moved.transform.localPosition);
		Host.Step(50);
		Assert.Equal(new Vector3(0, 7, 0), moved.transform.localPosition);
	}

	[Fact]
	public void PauseFadesTheMusicAndStopsTimeAndContinueRestoresIt()
	{
		Room room = null;
		Host.Load(() => room = new Room());
		Host.Step(1);
		GameUI menu = room.ui.GetComponent<GameUI>();
		AudioSource music = room.ui.GetComponent<AudioSource>();
		menu.Pause();
		Host.Step(10);
		// Ten steps after Pause, time is stopped, the listener volume is 0 and the music pitch is
		// 0. The camera's z stays the same while paused.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(0, music.pitch);
		float z = room.cam.transform.position.z;
		Host.Step(5);
		Assert.Equal(z, room.cam.transform.position.z);
		menu.Continue();
		// Continue restores timeScale at once, while the music pitch takes up to 25 steps to
		// return to 1.
		Assert.Equal(1, Time.timeScale);
		Host.Step(25);
		Assert.Equal(1, music.pitch);
		menu.Menu();
		Assert.True(room.ui.GetComponent<Animation>().IsPlaying("Pause Other"));
		Host.Step(25);
		Assert.Equal("Menu", Host.Scene);
	}

	[Fact]
	public void PauseIsRefusedLateAndKeepsTimeNearTheEndAndEachButtonRestoresTimeAndLoadsItsScene()
	{
		Room room = null;
		Host.Load(() => room = new Room());
		Host.Step(1);
		GameUI menu = room.ui.GetComponent<GameUI>();
		room.run._Time = 2;
		menu.Pause();
		Host.Step(10);
		// With 2 left on the timer, Pause is refused and the pitch stays 1.
		Assert.Equal(1, room.ui.GetComponent<AudioSource>().pitch);
		room.run._Time = 30;
		room.run.Distance_current = 995;
		menu.Pause();
		Host.Step(10);
		// Near the end of the run, at distance 995, Pause still lowers the pitch below 0.15 but
		// leaves timeScale at 1.
		Assert.True(room.ui.GetComponent<AudioSource>().pitch < 0.15f);
		Assert.Equal(1, Time.timeScale);
		var buttons = new[] { Tuple.Create<Action<GameUI>, string, string>(m => m.Reset(), "Room1", "Pause Other"), Tuple.Create<Action<GameUI>, string, string>(m => m.fReset(), "Room1", "Finish Other"), Tuple.Create<Action<GameUI>, string, string>(m => m.Next(), "Room2", "Finish Other"), Tuple.Create<Action<GameUI>, string, string>(m => m.fMenu(), "Menu", "Finish Other"), Tuple.Create<Action<GameUI>, string, string>(m => m.NeedReset(), "Room1", "Pause need reset") };
		foreach (var button in buttons)
		{
			Host.Load(() => room = new Room());
			Host.Step(1);
			// Time is stopped before each button so the test can show that the button brings time
			// back, plays its animation and loads its scene within 25 steps.
			Time.timeScale = 0;
			button.Item1(room.ui.GetComponent<GameUI>());
			Assert.True(room.ui.GetComponent<Animation>().IsPlaying(button.Item3));
			Host.Step(25);
			Assert.Equal(button.Item2, Host.Scene);
		}
	}

	[Fact]
	public void TheAudioCentreMapsEachEventToItsNormalOrEchoClip()
	{
		Room room = null;
		Host.Load(() => room = new Room(echo: true));
		Host.Step(1);
		Assert.Equal("LosePyramide_echo", room.listener.GetComponent<AudioSource>().clip.name);
		string[] names = { "CrashPyramides", "Explosion", "LosePyramide", "CameraCollision", "TimeIsUp", "Slab", "CameraCollisionEnd", "LessTime", "SlabCube", "Pod" };
		foreach (int mode in new[] { AudioCentre.Mode.Standart, AudioCentre.Mode.Echo })
		{
			room.audio.mode = mode;
			// Indexes 1 to 10 map in order to the names with an "_normal" or "_echo" suffix chosen
			// by mode. Index 0, index 11 and mode 2 all return null.
			for (int i = 1; i <= names.Length; i++) { Assert.Equal(names[i - 1] + (mode == 0 ? "_normal" : "_echo"), room.audio.ReturnAudioClip(i).name); }
			Assert.Null(room.audio.ReturnAudioClip(0));
			Assert.Null(room.audio.ReturnAudioClip(11));
		}
		room.audio.mode = 2;
		Assert.Null(room.audio.ReturnAudioClip(1));
	}
}
