/*
 * Drives the main-menu scripts through a test host. Menu builds a camera, a UI object holding
 * UIofMenu, and one room per name, each under a parent placed 4 units further along x than the
 * previous one. Press feeds the host a mouse press, hold and release. Each test loads a scene with
 * Host.Load, stores saved values first where it needs them, and then advances a counted number of
 * Host.Step calls before it asserts. Splash, logo, star, sound, rating, mode, social and exit
 * behaviour are covered, along with room taps and camera dragging.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class MenuTests
{
	/// <summary>A menu camera at z -10 looking at rooms 4 units apart, each under a parent named by its index.</summary>
	static UIofMenu Menu(params string[] rooms)
	{
		GameObject cam = Host.Obj("Main Camera", null, 0, 0, -10);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<BlurOptimized>().enabled = false;
		GameObject ui = Host.Obj("UI");
		ui.AddComponent<Animation>();
		ui.AddComponent<AudioSource>();
		UIofMenu menu = ui.AddComponent<UIofMenu>();
		menu.Stars_1 = Host.Art("1");
		menu.Stars_2 = Host.Art("2");
		menu.Stars_3 = Host.Art("3");
		menu.SoundOn = Host.Art("On");
		menu.SoundOff = Host.Art("Off");
		menu.NameOfModeN = "Mode X";
		GameObject sound = Host.Obj("Sound", ui);
		sound.AddComponent<Animation>();
		menu.P1 = Host.Obj("P1", sound).AddComponent<Image>();
		menu.P2 = Host.Obj("P2", sound).AddComponent<Image>();
		menu.DistanceText = Host.Obj("Distance", ui).AddComponent<Text>();
		menu.RateImage = Host.Obj("Rate", ui);
		menu.RateImage.SetActive(false);
		menu.ImageMove = Host.Obj("Move", ui).AddComponent<Image>();
		menu.Levels = rooms.Select((name, i) =>
		{
			GameObject room = Host.Obj(i.ToString(), null, 4 * i);
			GameObject image = Host.Obj("Image", room);
			Host.Box(image);
			image.AddComponent<AudioSource>();
			LevelTouch touch = image.AddComponent<LevelTouch>();
			touch.LimitedTime = 0.5f;
			touch.LimitedScreenPercent = 0.05f;
			return new UIofMenu.Rooms { SceneName = name, LevelImage = image.AddComponent<SpriteRenderer>(), StarsOnLevel = Host.Obj("Stars", room).AddComponent<SpriteRenderer>(), GlowImage = Host.Obj("Glow", room).AddComponent<SpriteRenderer>() };
		}).ToArray();
		return menu;
	}

	/// <summary>
	/// Presses at x, holds for the given number of steps with the pointer moved to dragTo, then
	/// releases. y is fixed at 360. Passing dragTo equal to x gives a tap with no drag.
	/// </summary>
	static void Press(float x, int frames, float dragTo)
	{
		Input.mousePosition = new Vector3(x, 360, 0);
		Input.mouseHeld = true;
		Host.Step(1);
		Input.mousePosition = new Vector3(dragTo, 360, 0);
		Host.Step(frames);
		Input.mouseHeld = false;
		Host.Step(1);
	}

	[Fact]
	public void SplashFadesOutThenLoadsTheNextScene()
	{
		Image image = null;
		Host.Load(() =>
		{
			GameObject splash = Host.Obj("Splash");
			View view = splash.AddComponent<View>();
			image = view.view = splash.AddComponent<Image>();
			view.NameOfNextScene = "Menu";
		});
		// The image stays fully opaque through 150 steps, is about half faded 10 steps later, and
		// the next scene is loaded within 20 more.
		Host.Step(150);
		Assert.Equal(1, image.color.a);
		Host.Step(10);
		Assert.InRange(image.color.a, 0.4f, 0.6f);
		Host.Step(20);
		Assert.Equal("Menu", Host.Scene);
	}

	[Fact]
	public void LogoLightsOneImageWithTheSignalThenBothFadeAndItStartsOver()
	{
		Image a1 = null, a2 = null;
		Host.Load(() =>
		{
			GameObject logo = Host.Obj("Logo");
			MenuA flash = logo.AddComponent<MenuA>();
			a1 = flash.a1 = Host.Obj("1", logo).AddComponent<Image>();
			a2 = flash.a2 = Host.Obj("2", logo).AddComponent<Image>();
			a1.color = a2.color = new Color(1, 1, 1, 0);
			a1.gameObject.AddComponent<AudioSource>();
			flash.Signal = new AudioClip();
		});
		Host.Step(201);
		Assert.True(a1.GetComponent<AudioSource>().isPlaying);
		// After 201 steps exactly one image is lit, so the two alphas add up to 1, and the signal
		// clip is playing.
		Assert.Equal(1, a1.color.a + a2.color.a);
		Host.Step(5);
		Assert.True(a1.color.a > 0.9f && a1.color.a == a2.color.a);
		Host.Step(60);
		Assert.True(a1.color.a <= 0);
		// 201 more steps after the fade brings the first image back, which shows the cycle
		// repeats.
		Host.Step(201);
		Assert.True(a1.color.a > 0);
	}

	[Fact]
	public void MenuOpensRoomsInTurnWithStarsDistanceSoundAndTheRatingPrompt()
	{
		UIofMenu menu = null;
		Host.Load(() =>
		{
			PlayerPrefs.SetFloat("Room1Rate", 0.9f);
			PlayerPrefs.SetInt("Room1D", 100);
			PlayerPrefs.SetInt("Room2D", 50);
			PlayerPrefs.SetInt("Room3D", 70);
			PlayerPrefs.SetInt("s1X", 20);
			PlayerPrefs.SetInt("Sound", 0);
			PlayerPrefs.SetInt("ratedCount", 3);
			menu = Menu("Room1", "Room2", "Room3");
		});
		Host.Step(1);
		// Room1's saved rate of 0.9 gives three stars, and having a rate unlocks Room2 at full
		// alpha. Room3 stays dimmed to 0.17 with its collider off.
		Assert.Equal("3", menu.Levels[0].StarsOnLevel.sprite.name);
		Assert.Equal(1, menu.Levels[1].LevelImage.color.a);
		Assert.True(menu.Levels[1].LevelImage.GetComponent<BoxCollider>().enabled);
		Assert.Equal(0.17f, menu.Levels[2].LevelImage.color.a);
		Assert.False(menu.Levels[2].LevelImage.GetComponent<BoxCollider>().enabled);
		Assert.Equal("170 meters", menu.DistanceText.text);
		Assert.Equal(150, PlayerPrefs.GetInt("s1"));
		// Sound 0 pauses the listener and shows the "Off" sprite. A ratedCount of 3 opens the
		// rating prompt, which blurs the camera and stops ImageMove from taking raycasts.
		Assert.True(AudioListener.pause);
		Assert.Equal("Off", menu.P1.sprite.name);
		Assert.True(menu.RateImage.activeSelf);
		Assert.True(GameObject.Find("Main Camera").GetComponent<BlurOptimized>().enabled);
		Assert.False(menu.ImageMove.raycastTarget);
	}

	[Fact]
	public void MenuStarsFollowTheRateThresholdsAndResetOfSavesWipesAll()
	{
		UIofMenu menu = null;
		float[] rates = { 0.81f, 0.8f, 0.41f, 0.4f };
		Host.Load(() =>
		{
			for (int i = 0; i < rates.Length; i++) { PlayerPrefs.SetFloat("R" + i + "Rate", rates[i]); }
			menu = Menu("R0", "R1", "R2", "R3");
		});
		Host.Step(1);
		// The rates map to stars as 0.81→3, 0.8→2, 0.41→2 and 0.4→1. Three stars therefore need a
		// rate strictly above 0.8, and two stars need one strictly above 0.4.
		Assert.Equal(new[] { "3", "2", "2", "1" }, menu.Levels.Select(l => l.StarsOnLevel.sprite.name));
		// The second load passes true to Host.Load and sets ResetOfSaves before the first step.
		// The saved rates are wiped, so the first room shows no star sprite and the second stays
		// locked.
		Host.Load(() => (menu = Menu("R0", "R1")).ResetOfSaves = true, true);
		Host.Step(1);
		Assert.False(PlayerPrefs.HasKey("R0Rate"));
		Assert.Null(menu.Levels[0].StarsOnLevel.sprite);
		Assert.False(menu.Levels[1].LevelImage.GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void SoundButtonFlipsAndSavesTheSoundAndIgnoresPressesForHalfASecond()
	{
		UIofMenu menu = null;
		Host.Load(() => menu = Menu("Room1"));
		Host.Step(1);
		Animation slide = menu.P1.transform.parent.GetComponent<Animation>();
		menu.SoundButton();
		Assert.True(AudioListener.pause);
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		Assert.True(slide.IsPlaying("SoundAnimIn"));
		// A press 10 steps after the first one is ignored and the sound stays paused. A press 30
		// steps after the first flips the sound back on and saves 1.
		Host.Step(10);
		menu.SoundButton();
		Assert.True(AudioListener.pause);
		Host.Step(20);
		menu.SoundButton();
		Assert.False(AudioListener.pause);
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
		Assert.True(slide.IsPlaying("SoundAnimOut"));
	}

	[Fact]
	public void RatingPromptRateOpensTheStoreAndLaterPutsItOff()
	{
		foreach (bool rate in new[] { true, false })
		{
			UIofMenu menu = null;
			Host.Load(() =>
			{
				PlayerPrefs.SetInt("ratedCount", 3);
				menu = Menu("Room1");
			});
			Host.Step(1);
			// RateGame opens the store page and saves rated 1 with ratedCount 4. RateLater saves
			// rated 0 and pushes ratedCount down to -30. Either choice hides the prompt, removes
			// the blur and restores raycasts on ImageMove.
			string said = Host.Output(() => { if (rate) { menu.RateGame(); } else { menu.RateLater(); } });
			Assert.Equal(rate, said.StartsWith("Opens https://play.google.com/store/apps/details?id="));
			Assert.Equal(rate ? 1 : 0, PlayerPrefs.GetInt("rated"));
			Assert.Equal(rate ? 4 : -30, PlayerPrefs.GetInt("ratedCount"));
			Assert.False(menu.RateImage.activeSelf);
			Assert.False(GameObject.Find("Main Camera").GetComponent<BlurOptimized>().enabled);
			Assert.True(menu.ImageMove.raycastTarget);
		}
	}

	[Fact]
	public void ModeSwitchPlaysTheLoadScreenAndLoadsTheOtherModeAfterASecond()
	{
		UIofMenu menu = null;
		Host.Load(() => menu = Menu("Room1"));
		Host.Step(1);
		menu.ChangeModeButton();
		Assert.True(menu.GetComponent<Animation>().IsPlaying("LoadScreen"));
		Assert.True(menu.GetComponent<AudioSource>().isPlaying);
		// The scene is still "Test" after 45 steps and becomes NameOfModeN after 55.
		Host.Step(45);
		Assert.Equal("Test", Host.Scene);
		Host.Step(10);
		Assert.Equal("Mode X", Host.Scene);
	}

	[Fact]
	public void ExitQuitsAndSocialButtonsPlayThePanelAndOpenEachAddress()
	{
		UIofMenu menu = null;
		Host.Load(() => menu = Menu("Room1"));
		Host.Step(1);
		menu.Social();
		Assert.True(menu.GetComponent<Animation>().IsPlaying("UI Social"));
		string said = Host.Output(() => { menu.SocialDorderia(); menu.SocialYoutube(); menu.SocialInstagram(); });
		// The three social calls each write one line, in call order. ExitButton ends play.
		Assert.Equal(new[] { "Opens http://studio.example/", "Opens https://video.example/channel", "Opens https://photos.example/profile" }, said.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
		menu.ExitButton();
		Assert.False(Application.isPlaying);
	}

	[Fact]
	public void ATapOnARoomLoadsItsSceneAfterTheLoadScreen()
	{
		UIofMenu menu = null;
		Host.Load(() =>
		{
			PlayerPrefs.SetFloat("Room1Rate", 1);
			menu = Menu("Room1", "Room2");
		});
		// The wait of 160 steps lets the rooms accept input. A tap at x 889 lands on the second
		// room, which sits at world x 4.
		Host.Step(160);
		Press(889, 3, 889);
		Assert.True(menu.GetComponent<Animation>().IsPlaying("LoadScreen"));
		Assert.True(menu.Levels[1].LevelImage.GetComponent<AudioSource>().isPlaying);
		Host.Step(50);
		Assert.Equal("Room2", Host.Scene);
	}

	[Fact]
	public void AnEarlyPressADragOrALateReleaseLoadsNothingAndOnlyOneTapLoads()
	{
		UIofMenu menu = null;
		Host.Load(() =>
		{
			PlayerPrefs.SetFloat("Room1Rate", 1);
			menu = Menu("Room1", "Room2");
		});
		// A press before the 160-step wait, a 100-pixel drag and a 30-step hold each load nothing
		// and leave buttonOfLevel false. Of the two later taps only the first one loads, so the
		// result is Room1 and not Room2.
		Press(640, 3, 640);
		Host.Step(160);
		Press(640, 3, 740);
		Press(640, 30, 640);
		Host.Step(60);
		Assert.Equal("Test", Host.Scene);
		Assert.False(menu.buttonOfLevel);
		Press(640, 3, 640);
		Press(889, 3, 889);
		Host.Step(50);
		Assert.Equal("Room1", Host.Scene);
	}

	[Fact]
	public void DraggingMovesTheCameraFlingsItAndSpringsItBackInsideTheLimits()
	{
		MoveCamera mover = null;
		Transform cam = null;
		Host.Load(() =>
		{
			cam = Host.Obj("Camera").transform;
			mover = Host.Obj("Drag").AddComponent<MoveCamera>();
			mover.CameraTransform = cam;
			mover.X_Limites = new Vector2(0, 10);
			mover.convertToWorld = 0.01f;
			mover.maxDelta = 1;
		});
		Input.mousePosition = new Vector3(500, 0, 0);
		mover.TouchStart();
		for (int i = 0; i < 5; i++)
		{
			Input.mousePosition.x -= 50;
			Host.Step(1);
		}
		// Five 50-pixel moves left total 250 pixels. At convertToWorld 0.01 that moves the camera
		// 2.5 units right.
		Assert.Equal(2.5f, cam.position.x, 3);
		mover.TouchEnd();
		Host.Step(10);
		// After release the drag keeps flinging the camera past 8, and it settles on the upper
		// limit of 10.
		Assert.True(cam.position.x > 8);
		Host.Step(300);
		Assert.Equal(10, cam.position.x, 3);
		cam.position = new Vector3(14, 0, 0);
		mover.TouchStart();
		Input.mousePosition.x -= 50;
		Host.Step(1);
		// From 14, which is outside the 0..10 limits, a 50-pixel drag moves the camera only 0.3
		// units instead of 0.5, so dragging is damped beyond the limits.
		Assert.Equal(14.3f, cam.position.x, 3);
	}
}
