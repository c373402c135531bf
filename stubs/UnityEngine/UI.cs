// Stand-in for Unity's UI and scene manager (UnityEngine.UI, UnityEngine.SceneManagement): images
// and texts hold their values, nothing is drawn; scenes are built by the host. Not Unity.
using System;

namespace UnityEngine
{
	public class RectTransform : Component
	{
		public Vector2 anchoredPosition;
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = new Color(1, 1, 1, 1);
		public bool raycastTarget = true;

		public RectTransform rectTransform { get { return GetComponent<RectTransform>() ?? gameObject.AddComponent<RectTransform>(); } }
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single }

	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		internal static string active;

		/// <summary>The host builds the objects of the scene that is loaded.</summary>
		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() { return new Scene { name = active }; }

		/// <summary>At the end of the frame every object is destroyed and the scene is built; at once outside a frame.</summary>
		public static void LoadScene(string sceneName)
		{
			if (Engine.inFrame) { Engine.nextScene = sceneName; } else { Engine.Load(sceneName); }
		}

		public static void LoadSceneAsync(string sceneName) { LoadScene(sceneName); }

		internal static void Loaded(string sceneName) { sceneLoaded?.Invoke(new Scene { name = sceneName }, LoadSceneMode.Single); }
	}
}
