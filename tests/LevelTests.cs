using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class LevelTests : SceneTest
{
	static void Kill(GameObject body)
	{
		StatsOf(body).chanceRevive = 0;
		StatsOf(body).DoDamage(1000, 1);
		Engine.Frame();
	}

	int Count(string text) { return Regex.Matches(Log(), Regex.Escape(text)).Count; }

	[Fact]
	public void Job19_LevelStartAnalyticsInputLockNoadsAndStartFight()
	{
		Save("3");
		PlayerPrefs.SetString("MultiplayerMode", "multiplayer5");
		MainConfig config = Scenes.Level("multiplayer");
		Assert.Null(Find("Joystick"));
		Assert.False(Find("releaseButton").GetComponent<UnityEngine.UI.Button>().enabled);
		Assert.Contains("level_start {level_count: 1}", Log());
		Assert.Contains("game_mode_started {game_mode: multiplayer_5players}", Log());
		config.startFight = true;
		Engine.Frame();
		Assert.NotNull(Find("Joystick"));
		Assert.True(Find("releaseButton").GetComponent<UnityEngine.UI.Button>().enabled);
		Assert.All(config.players, p => Assert.True(p.GetComponent<Controll>().startFight));
		Assert.Contains("Constant scene 2", Log());

		foreach (var (mode, level, noads) in new[] { ("story", "3", 0), ("story", "4", 1), ("survival", "2", 0), ("survival", "3", 1) })
		{
			PlayerPrefs.SetInt("noads", 1);
			PlayerPrefs.SetInt("continue", 1);
			Save(level);
			Level(mode);
			Assert.Equal((noads, 0), (Int("noads"), Int("continue")));
		}
		Assert.Equal(5, Int("numLvlPlayer"));
	}

	[Fact]
	public void Job20_PauseAndResume()
	{
		Save();
		Level("multiplayer").PauseStart();
		Assert.Equal((0f, Camera.main.transform), (Time.timeScale, Find("pauseMenu").transform.parent));
		Assert.Null(Find("Canvas"));
		Press("b_play");
		Assert.Equal((1f, 999f), (Time.timeScale, Find("pauseMenu").transform.localPosition.y));
		Assert.NotNull(Find("Canvas"));
	}

	[Fact]
	public void Job21_StoryVictoryOnceWithRewardsUnlockAndResultScreen()
	{
		Save("10");
		MainConfig config = Level("story");
		Kill(config.players[1]);
		Assert.Equal(("11", 1, 1), (Str("StoryLevel"), Int("showOnline"), Int("lastWin")));
		Assert.NotNull(Find("t_onlineUnlocked").GetComponent<textOnlineUnlocked>());
		Assert.InRange(Int("gold"), 1550, 3100);
		Assert.InRange(Int("gem"), 4, 8);
		victoryMainPrefab screen = Find("victoryMainPrefab").GetComponent<victoryMainPrefab>();
		Assert.Equal(Camera.main.transform, screen.transform.parent);
		Engine.Frame();
		Assert.False(screen.textVictory.activeSelf);
		Engine.Run(1.1f);
		Assert.True(screen.textVictory.activeSelf);
		Assert.Equal(999f, screen.resurces.transform.position.x);
		Engine.Run(3.1f);
		Assert.Equal(Vector3.zero, screen.resurces.transform.localPosition);
		Assert.False(screen.resurcesContain.activeSelf);
		Engine.Run(1f);
		Assert.True(screen.resurcesContain.activeSelf);
		Assert.Equal((1, "11"), (Count("level_finish"), Str("StoryLevel")));
		Assert.Null(Find("Canvas"));
	}

	[Fact]
	public void Job21_MultiplayerVictoryRaisesWinsRankAndWinCoefUpTo15()
	{
		Save();
		PlayerPrefs.SetInt("rank", 99);
		foreach (int coef in new[] { 14, 15 })
		{
			PlayerPrefs.SetInt("winCoef", coef);
			Kill(Level("multiplayer").players[1]);
			Assert.Equal(15, Int("winCoef"));
		}
		Assert.Equal(2, Int("wins"));
		Assert.InRange(Int("rank"), 99 + 18, 99 + 42);
		Assert.True(Int("gold") > 0);
	}

	[Fact]
	public void Job22_DefeatOnceForEachModeAndItBlocksVictory()
	{
		Save();
		MainConfig config = Level("multiplayer");
		StatsOf(config.players[0]).DoDamage(1000, 1);
		StatsOf(config.players[0]).DoDamage(1000, 1);
		Engine.Frame();
		Assert.Equal((1, 0, 0), (Int("lose"), Int("winCoef"), Int("lastWin")));
		Assert.NotNull(Find("defeatMainPrefab"));
		Assert.InRange(Int("gold"), 270, 540);
		Kill(config.players[1]);
		Assert.Equal((0, 1), (Int("wins"), Count("level_finish")));

		Save("16");
		PlayerPrefs.SetInt("gold", 0);
		Kill(Level("story").players[0]);
		Assert.NotNull(Find("defeatMainPrefab"));
		Assert.InRange(Int("gold"), 650, 1300);

		PlayerPrefs.SetInt("SurvDeath", 1);
		config = Level("survival");
		config.deathNum = 3;
		Kill(config.players[0]);
		Assert.Equal(3, Int("SurvDeath"));
		Assert.Contains("level_finish {level_count: 3, result: lose", Log());
	}

	[Fact]
	public void Job23_ResultButtons()
	{
		Save();
		PlayerPrefs.SetInt("firstStart", 1);
		Menu();
		Press("b_play");
		Kill(Level("story").players[1]);
		Engine.Run(5.5f);
		int gold = Int("gold");
		Press("b_receive2");
		Assert.Equal(3 * gold, Int("gold"));
		foreach (int noads in new[] { 1, 0 })
		{
			PlayerPrefs.SetInt("noads", noads);
			int before = Count("Constant interstitial 1");
			Press("b_restart");
			Assert.Equal(2 - noads, Count("Constant interstitial 1") - before);
			Assert.Equal("5", Engine.requestedScene);
		}
		Press("b_exit");
		Assert.Equal("MainMenu", Engine.requestedScene);
		Assert.Matches(@"level_finish \{level_count: 1, result: leave, time: \d+, progress: 100, continue: 0\}", Log());
		Press("b_nextLevel");
		Assert.Equal(9999f, Find("victoryMainPrefab").transform.localPosition.x);
		Engine.Run(1.5f);
		Assert.Equal("MainMenu", Engine.requestedScene);
		Engine.Run(0.2f);
		Assert.Equal("6", Engine.requestedScene);
	}

	[Fact]
	public void Job21_Job24_ChestDialogAndItsButtons()
	{
		foreach (var (dialog, button) in new[] { ("weapon", "b_equip"), ("weapon", "b_destroyParent"), ("scroll", "b_receiveScroll"), ("scroll", "b_destroyParent2") })
		{
			PlayerPrefs.DeleteAll();
			Save();
			Kill(Level("story", dialog).players[1]);
			Engine.Frame();
			Assert.Null(Find("victoryMainPrefab"));
			string chest = dialog == "weapon" ? "ChestOpenInGame(Clone)" : "ChestOpenScrollInGame(Clone)";
			Assert.NotNull(Find(chest));
			Assert.Equal(dialog == "weapon" ? "1;2" : "1", Str("items"));
			Assert.InRange(int.Parse(Str("2") == "" ? "10" : Str("2").Split(';')[0]), 10, 24);
			Assert.Equal(dialog == "weapon" ? 1 : 0, Int("HaveNewWeap"));
			Press(button);
			Assert.Null(Find(chest));
			Assert.NotNull(Find("victoryMainPrefab"));
			Assert.Equal(button == "b_equip" ? "2" : "1", Str("weapon"));
			Assert.Equal(button == "b_receiveScroll" ? 1 : 0, Int("scrollUpgrade"));
		}
	}

	[Fact]
	public void Job25_ReviveOfferOnceAndItsButtons()
	{
		Save("10");
		MainConfig config = Level("story");
		StatsOf(config.players[1]).hp = 5;
		Kill(config.players[0]);
		Assert.Equal((0f, Camera.main.transform), (Time.timeScale, Find("reviveHero").transform.parent));
		Assert.Null(Find("ButtonPause"));
		Assert.Null(Find("defeatMainPrefab"));
		Press("b_receiveRevive");
		Stats hero = StatsOf(config.players[0]);
		Assert.Equal((hero.maxHp, 1, 1f), (hero.hp, Int("continue"), Time.timeScale));
		Engine.Frame();
		Assert.Null(Find("reviveHero"));
		Assert.Equal(config.players[0].transform, Find("effectRevive(Clone)").transform.parent);
		Engine.Run(2.1f);
		Assert.Null(Find("effectRevive(Clone)"));
		Kill(config.players[0]);
		Assert.NotNull(Find("defeatMainPrefab"));

		foreach (string button in new[] { "b_notNeedRevive", "b_notNeed" })
		{
			config = Level("story");
			StatsOf(config.players[1]).hp = 5;
			Kill(config.players[0]);
			Press(button);
			Engine.Frame();
			Assert.Equal((1f, button == "b_notNeedRevive"), (Time.timeScale, Find("defeatMainPrefab") != null));
			Assert.Null(Find("reviveHero"));
		}
	}
}
