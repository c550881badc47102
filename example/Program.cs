// The start: does the Unity host's part for a short run. It loads the main menu (first start),
// clicks b_play, then loads that story level, starts the fight, lets the hero's weapon hit the bot
// until it dies, and prints what changed.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Console.WriteLine("== Main menu, first start");
		Scenes.Menu();
		Engine.Frame();
		Console.WriteLine("gold " + PlayerPrefs.GetInt("gold") + ", gem " + PlayerPrefs.GetInt("gem")
			+ ", StoryLevel " + PlayerPrefs.GetString("StoryLevel") + ", items " + PlayerPrefs.GetString("items"));
		Engine.Click(GameObject.Find("b_play").transform.position - Camera.main.transform.position);
		Engine.Frame();
		Console.WriteLine("b_play asked for scene \"" + Engine.requestedScene + "\"");

		Console.WriteLine("== Story level " + PlayerPrefs.GetString("StoryLevel"));
		MainConfig level = Scenes.Level("story");
		Engine.Frame();
		// The level's start animation sets this flag in the game; MainConfig then starts the fight.
		level.startFight = true;
		GameObject hero = Scenes.Child(GameObject.Find("HERO"), "_BodyMain");
		WeaponMain weapon = UnityEngine.Object.FindObjectOfType<AdditionalStats>().GetComponent<WeaponMain>();
		Engine.Collide(weapon.gameObject, hero);
		GameObject bot = level.players[1];
		for (int i = 0; i < 20 && level.deathNum == 0; i++)
		{
			weapon.GetComponent<Rigidbody2D>().velocity = new Vector2(200, 0);
			Engine.Collide(weapon.gameObject, bot);
			Engine.Run(0.6f);
		}
		Engine.Run(5f);
		Console.WriteLine("bot killed: deathNum " + level.deathNum + ", victory screen: " + (GameObject.Find("victoryMainPrefab") != null));
		Console.WriteLine("StoryLevel " + PlayerPrefs.GetString("StoryLevel") + ", gold " + PlayerPrefs.GetInt("gold")
			+ ", gem " + PlayerPrefs.GetInt("gem") + ", wood " + PlayerPrefs.GetInt("wood"));
	}
}
