// Shared by the tests: a clean scene, saved prefs and log for each test, and the clicks and reads
// that the jobs go through.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest : IDisposable
{
	readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected SceneTest()
	{
		Engine.Clear();
		PlayerPrefs.DeleteAll();
		UnityEngine.Random.InitState(7);
		Console.SetOut(log);
	}

	public void Dispose() { Console.SetOut(console); }

	protected string Log() { return log.ToString(); }
	protected static int Int(string key) { return PlayerPrefs.GetInt(key); }
	protected static string Str(string key) { return PlayerPrefs.GetString(key); }
	protected static GameObject Find(string name) { return GameObject.Find(name); }
	protected static string Label(string name) { return Find(name).GetComponent<TextMesh>().text; }

	protected static void Press(string name)
	{
		Engine.Click(Find(name).transform.position - Camera.main.transform.position);
		Engine.Frame();
	}

	// The save that a level expects: a story level and an equipped weapon record.
	protected static void Save(string storyLevel = "5", string record = "1;0;0;0;0;0;0;0;0")
	{
		PlayerPrefs.SetString("StoryLevel", storyLevel);
		PlayerPrefs.SetString("items", "1");
		PlayerPrefs.SetInt("lastItem", 1);
		PlayerPrefs.SetString("weapon", "1");
		PlayerPrefs.SetString("1", record);
	}

	protected static MainConfig Level(string mode, string dialog = null)
	{
		MainConfig config = Scenes.Level(mode, dialog);
		Engine.Frame();
		return config;
	}

	protected static Menu Menu()
	{
		Menu menu = Scenes.Menu();
		Engine.Frame();
		return menu;
	}

	// A destroyed object compares equal to null only through the engine's own operator.
	protected static void Gone(UnityEngine.Object o) { Assert.True(o == null); }

	protected static Stats StatsOf(GameObject body) { return body.transform.parent.GetComponent<Stats>(); }
}
