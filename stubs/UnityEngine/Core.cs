// Stand-in for the Unity engine: time, saved preferences, logging, application, input, camera and
// the plain component holders (renderers, text, sound) that the scripts set and read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		// The frame's seconds times timeScale, so a pause stops timers.
		public static float deltaTime { get; internal set; }
	}

	// Kept in memory; a missing key (or a key of the other type) reads as 0 or "".
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static int GetInt(string key) { return key != null && prefs.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static string GetString(string key) { return key != null && prefs.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public enum SystemLanguage { English, Russian, Chinese, ChineseSimplified, ChineseTraditional, Unknown }

	public static class Application
	{
		public static int loadedLevel { get { return Engine.loadedLevel; } }
		// The device's language; the host sets it, English by default.
		public static SystemLanguage systemLanguage { get; set; }
		// No scene files exist: the name of the scene asked for is kept in Engine.requestedScene.
		public static void LoadLevel(string name) { Engine.requestedScene = name; Debug.Log("LoadLevel " + name); }
		public static void LoadLevel(int index) { LoadLevel(Engine.SceneName(index)); }
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public static class Input
	{
		public static Vector3 mousePosition { get; internal set; }
		internal static bool down;
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
					if (go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
				return null;
			}
		}
		// The screen point is taken as the world point relative to the camera, so what rides on the
		// camera stays under the same screen point while the camera moves.
		public Vector3 ScreenToWorldPoint(Vector3 p) { return p + transform.position; }
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(p), Vector3.forward); }
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Sprite : Object { public Texture2D texture; }
	public class Material : Object { public Texture mainTexture; }
	public class SpriteRenderer : Behaviour { public Sprite sprite; public Color color = Color.white; }
	public class ParticleSystemRenderer : Behaviour { public Material material = new Material(); }
	public class TextMesh : Component { public string text = ""; public Color color = Color.white; }

	public class LineRenderer : Behaviour
	{
		Vector3[] positions = new Vector3[2];
		public void SetPosition(int index, Vector3 p) { positions[index] = p; }
	}

	public class AudioSource : Behaviour
	{
		public float pitch = 1f, volume = 1f;
		public void Play() { }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}
}
