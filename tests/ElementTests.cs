/*
 * xUnit tests that build a small scene through Host, run a set number of frames and check what
 * game components did: a rope of hinged links, a tutorial overlay with hint triggers, and effects
 * driven by the camera and by motion. Each test fills its scene inside the Host.Load callback,
 * keeps the objects it will inspect in locals, then alternates Host.Step with assertions, so the
 * frame counts given to Step add up over a test.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ElementTests
{
	[Fact]
	public void TheRopeHangsEvenLinksFromItsBeginToItsPivotAndDrawsThroughThem()
	{
		RopeSystem rope = null;
		GameObject begin = null;
		Transform end = null;
		Host.Load(() =>
		{
			GameObject g = Host.Obj("Rope");
			begin = Host.Obj("Begin", g, 0, 4);
			begin.AddComponent<Rigidbody>().isKinematic = true;
			begin.AddComponent<HingeJoint>().useSpring = true;
			end = Host.Obj("End", g).transform;
			end.gameObject.AddComponent<HingeJoint>();
			rope = g.AddComponent<RopeSystem>();
			rope.LineOfRope = g.AddComponent<LineRenderer>();
			rope.CountOfJoints = 4;
			rope.BeginJoint = begin;
			rope.InsidePivot = end;
		});
		Host.Step(1);
		// Begin sits at y 4 and the pivot at y 0 with four joints, so the expected points are 4,
		// 3, 2, 1, 0 and, through Math.Max, 0 again for i = 5: the lowest link and the pivot share
		// y 0.
		for (int i = 0; i < 6; i++) { Assert.Equal(Math.Max(0, 4 - i), rope.LineOfRope.GetPosition(i).y, 3); }
		// Walking up from the pivot, each connectedBody must be a new non-kinematic link one unit
		// higher than the last, and after four links the chain must reach the kinematic body on
		// Begin.
		Rigidbody link = end.GetComponent<HingeJoint>().connectedBody;
		Assert.False(link.GetComponent<HingeJoint>().useSpring);
		for (int y = 0; y < 4; y++)
		{
			Assert.Equal(y, link.transform.position.y, 3);
			Assert.False(link.isKinematic);
			link = link.GetComponent<HingeJoint>().connectedBody;
		}
		Assert.Same(begin.GetComponent<Rigidbody>(), link);
	}

	[Fact]
	public void TheTutorialShowsItsHintsInTurnAndHintsPlayAndFadeWhenReached()
	{
		Image overlay = null;
		GameObject arrow = null, notify = null;
		Host.Load(() =>
		{
			GameObject g = Host.Obj("Tutorial");
			overlay = g.AddComponent<Image>();
			overlay.color = new Color(1, 1, 1, 0);
			StudyOfPlayer study = g.AddComponent<StudyOfPlayer>();
			study.Slabs = Host.Art("Slabs");
			study.Collision_spr = Host.Art("Collision");
			arrow = Hint("Arrow", 0);
			notify = Hint("Notify", 10);
			GameObject listener = Host.Obj("Listener", null, 0, 0, -3);
			listener.tag = "Listener";
			Host.Box(listener, true);
			listener.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 5);
		});
		// Frame totals after each Step are 5, 60, 125, 825, 2425 and 2725; the listener moves
		// along +Z at x 0, so it crosses only the hint at x 0, which is why the arrow is gone by
		// frame 60 while the sign at x 10 remains.
		Host.Step(5);
		Assert.True(arrow.GetComponent<Animation>().IsPlaying("Arrow"));
		Assert.True(notify.GetComponent<Animation>().IsPlaying("Notify"));
		Host.Step(55);
		Assert.True(arrow == null && notify != null);
		Host.Step(65);
		Assert.True(overlay.color.a >= 1);
		Host.Step(700);
		Assert.Equal("Slabs", overlay.sprite.name);
		Host.Step(1600);
		Assert.Equal("Collision", overlay.sprite.name);
		Host.Step(300);
		Assert.True(overlay == null);
	}

	/// <summary>
	/// The sprite and the expected animation share one name, so the test checks IsPlaying with the
	/// sprite's name; the sign is returned rather than the hint so assertions watch it.
	/// </summary>
	static GameObject Hint(string sprite, float x)
	{
		GameObject hint = Host.Obj("Hint", null, x);
		Host.Box(hint, true);
		GameObject sign = Host.Obj("Sign", hint);
		sign.AddComponent<SpriteRenderer>().sprite = Host.Art(sprite);
		sign.AddComponent<Animation>();
		hint.AddComponent<UIinGame>().AN = sign;
		return sign;
	}

	[Fact]
	public void EffectsScrollFaceTheCameraWhileSeenAndSoundByMotion()
	{
		Material wall = null;
		Transform seen = null, unseen = null;
		AudioSource valve = null, fastValve = null, slab = null, pod = null;
		Host.Load(() =>
		{
			GameObject cam = Host.Obj("Main Camera");
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();
			GameObject g = Host.Obj("Wall", null, 0, 0, 50);
			wall = g.AddComponent<MeshRenderer>().materials[0];
			g.AddComponent<ScrollBehaviour>();
			// The default camera at the origin looks along +Z, so the flare at z 10 is in view and
			// must turn to yaw 180, while the one at z -10 is behind it and keeps yaw 0.
			seen = Flare(10);
			unseen = Flare(-10);
			// Spinning about Y at 1 the valve is expected at half volume and half pitch, at 3 at
			// full volume.
			valve = Valve(1);
			fastValve = Valve(3);
			AudioCentre audio = Host.Obj("Audio").AddComponent<AudioCentre>();
			audio.Slab_normal = new AudioClip { name = "Slab" };
			audio.Pod_normal = new AudioClip { name = "Pod" };
			GameObject s = Host.Obj("Slab", null, 5, 2);
			s.AddComponent<Rigidbody>().velocity = new Vector3(1, -4, 0);
			Host.Box(s);
			slab = s.AddComponent<AudioSource>();
			SoundCollision hit = s.AddComponent<SoundCollision>();
			hit.slab = true;
			hit.AudioManager = audio;
			hit.Max_force = 10;
			hit.Convertation_force = 1;
			// Gravity is zero after Host.Load, so the slab moves only by its set velocity, down
			// onto this unit box; the pod has neither body nor collider.
			Host.Box(Host.Obj("Floor", null, 5));
			GameObject p = Host.Obj("Pod", null, -5);
			pod = p.AddComponent<AudioSource>();
			SoundCollision podSound = p.AddComponent<SoundCollision>();
			podSound.pod = true;
			podSound.AudioManager = audio;
		});
		Host.Step(50);
		Assert.Equal(1, wall.GetTextureOffset("_MainTex").x, 3);
		Assert.Equal(180, seen.eulerAngles.y, 3);
		Assert.Equal(0, unseen.eulerAngles.y);
		Assert.Equal(0.5f, valve.volume);
		Assert.Equal(0.5f, valve.pitch);
		Assert.Equal(1, fastValve.volume);
		Assert.Equal("Slab", slab.clip.name);
		Assert.Equal(0.5f, slab.volume, 3);
		Assert.True(slab.isPlaying);
		Assert.Equal("Pod", pod.clip.name);
		Assert.InRange(pod.pitch, 0.8f, 1.2f);
	}

	static Transform Flare(float z)
	{
		GameObject flare = Host.Obj("Flare", null, 0, 0, z);
		flare.AddComponent<SpriteRenderer>();
		flare.AddComponent<FlareLookAt>();
		return flare.transform;
	}

	static AudioSource Valve(float spin)
	{
		GameObject valve = Host.Obj("Valve", null, 20);
		Rigidbody body = valve.AddComponent<Rigidbody>();
		body.isKinematic = true;
		body.angularVelocity = new Vector3(0, spin, 0);
		valve.AddComponent<SoundValve>();
		return valve.AddComponent<AudioSource>();
	}
}
