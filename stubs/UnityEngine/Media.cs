// Stand-in for Unity's time, randomness, storage, sound, animation, effects and attributes
// (UnityEngine): values are recorded, nothing is drawn or heard. Not Unity: a plain replacement.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;

		/// <summary>The frame's scaled step.</summary>
		public static float deltaTime { get; internal set; }
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		public static void InitState(int seed) { generator = new System.Random(seed); }

		/// <summary>The maximum is excluded.</summary>
		public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }

		public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
	}

	public static class Mathf
	{
		public static float Abs(float f) { return Math.Abs(f); }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color operator +(Color x, Color y) { return new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a); }

		public static Color operator -(Color x, Color y) { return new Color(x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a); }
	}

	public struct Keyframe
	{
		public float time, value;

		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	public class AnimationCurve
	{
		public Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public int length { get { return keys.Length; } }

		/// <summary>Linear between keys, held flat outside them.</summary>
		public float Evaluate(float t)
		{
			if (keys.Length == 0) { return 0; }
			for (int i = 0; i < keys.Length; i++)
			{
				if (t <= keys[i].time)
				{
					if (i == 0) { return keys[0].value; }
					Keyframe k = keys[i - 1];
					return k.value + (keys[i].value - k.value) * (t - k.time) / (keys[i].time - k.time);
				}
			}
			return keys[keys.Length - 1].value;
		}
	}

	public sealed class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static void SetInt(string key, int value) { values[key] = value; }

		/// <summary>
		/// Values live only in this static dictionary for the process, so nothing reaches disk;
		/// Unity's PlayerPrefs persist between runs.
		/// </summary>
		public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }

		public static void SetFloat(string key, float value) { values[key] = value; }

		public static float GetFloat(string key) { return values.TryGetValue(key, out object v) && v is float f ? f : 0; }

		public static bool HasKey(string key) { return values.ContainsKey(key); }

		public static void DeleteAll() { values.Clear(); }
	}

	public static class Application
	{
		/// <summary>Quit clears it and the player loop ends; the host may set it again.</summary>
		public static bool isPlaying = true;

		/// <summary>
		/// This stub only prints the address; Unity opens it in the system's browser.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("Opens " + url); }

		public static void Quit() { isPlaying = false; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
		public static bool pause;
	}

	public class AudioClip : Object { }

	public class AnimationClip : Object { }

	public class Sprite : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1;
		public float volume = 1;

		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }

		/// <summary>
		/// The clip argument is ignored here and nothing in this stub sets isPlaying back to false,
		/// whereas Unity plays the given clip.
		/// </summary>
		public void PlayOneShot(AudioClip oneShot) { isPlaying = true; }
	}

	/// <summary>Remembers the clip it plays; clips have no length, so it plays until stopped or replaced.</summary>
	public class Animation : Behaviour
	{
		string playing;

		public void Play(string animation) { playing = animation; }

		/// <summary>
		/// Both queued forms replace the current clip at once in this stub; Unity starts them only
		/// after the others finish, CrossFadeQueued with a blend.
		/// </summary>
		public void PlayQueued(string animation) { playing = animation; }

		public void CrossFadeQueued(string animation) { playing = animation; }

		public void Stop() { playing = null; }

		public bool IsPlaying(string name) { return playing == name; }
	}

	public class ParticleSystem : Component
	{
		public float startSize = 1;

		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }

		public void Play(bool withChildren) { isPlaying = true; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public void SetTextureOffset(string name, Vector2 offset) { offsets[name] = offset; }

		public Vector2 GetTextureOffset(string name) { return offsets.TryGetValue(name, out Vector2 v) ? v : Vector2.zero; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = { new Material() };

		public bool isVisible { get; internal set; }
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class LineRenderer : Renderer
	{
		Vector3[] points = new Vector3[0];

		public void SetVertexCount(int count) { Array.Resize(ref points, count); }

		public void SetPosition(int index, Vector3 position) { points[index] = position; }

		public Vector3 GetPosition(int index) { return points[index]; }
	}

	public sealed class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	public sealed class HideInInspector : Attribute { }

	public sealed class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}
}
