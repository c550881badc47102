/*
 * Exercises the game's fight rules through whole scenes: weapon pickup and disarming, hit damage
 * with crits and life steal, weapon traits, regeneration, stun and revival, death, bot setup,
 * survival respawns, weapon upgrades and reward rolls. Each test seeds saved progress, builds a
 * level, then drives time with Engine.Frame and Engine.Run and delivers contacts with
 * Engine.Collide, since the engine steps no physics itself. Armed and Hit share the setup for hit
 * tests: Armed gives a hero already holding a weapon past its pickup cooldown, and Hit sets the
 * weapon's speed before each contact.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FightTests : SceneTest
{
	/// <summary>
	/// FindObjectOfType returns the first active match in scene order, so this relies on the hero's
	/// weapon coming before any other object with AdditionalStats.
	/// </summary>
	static GameObject HeroWeapon() { return Object.FindObjectOfType<AdditionalStats>().gameObject; }

	// A multiplayer level whose hero holds the equipped weapon.
	static MainConfig Armed(out WeaponMain weapon)
	{
		Save();
		MainConfig config = Level("multiplayer");
		Engine.Frame();
		weapon = HeroWeapon().GetComponent<WeaponMain>();
		Engine.Collide(weapon.gameObject, config.players[0]);
		// The pickup is a collision too, and any collision starts the weapon's 0.5 s cooldown.
		Engine.Run(0.6f);
		return config;
	}

	/// <summary>
	/// The fire test passes 0 here, and its final hp check counts only the 14 of a later full-speed
	/// hit plus the fire.
	/// </summary>
	static void Hit(WeaponMain weapon, GameObject body, float speed = 20)
	{
		weapon.GetComponent<Rigidbody2D>().velocity = new Vector2(speed, 0);
		Engine.Collide(weapon.gameObject, body);
	}

	[Fact]
	public void Job26_WeaponsArePickedUpByTouchAndLetGo()
	{
		Save();
		MainConfig config = Level("multiplayer");
		Engine.Frame();
		GameObject hero = config.players[0], weapon = HeroWeapon();
		Controll c = hero.GetComponent<Controll>();
		// Touching a loose weapon switches its tag to Weapon, makes it the hero's weapon and ties
		// it to the hero's body with an enabled DistanceJoint2D.
		Assert.Equal("WeaponFree", weapon.tag);
		Engine.Collide(weapon, hero);
		Assert.Equal((weapon, "Weapon", true), (c.weapon, weapon.tag, weapon.GetComponent<DistanceJoint2D>().enabled));
		Assert.Equal(hero.GetComponent<Rigidbody2D>(), weapon.GetComponent<DistanceJoint2D>().connectedBody);
		Engine.Frame();
		Assert.Null(weapon.GetComponent<OnWeapon>());
		StatsOf(hero).DisarmCharacter();
		Engine.Frame();
		// Disarming reverses the pickup but records the hero as lastPlayer, which blocks an
		// immediate re-pickup until it clears after about 2 s.
		Assert.Equal((null, "WeaponFree", false), (c.weapon, weapon.tag, weapon.GetComponent<DistanceJoint2D>().enabled));
		Assert.Equal((null, hero), (weapon.GetComponent<WeaponMain>().player, weapon.GetComponent<WeaponMain>().lastPlayer));
		Engine.Collide(weapon, hero);
		Assert.Null(c.weapon);
		Engine.Run(2.1f);
		Assert.Null(weapon.GetComponent<WeaponMain>().lastPlayer);
		Engine.Collide(weapon, hero);
		Assert.Equal(weapon, c.weapon);
		// Lethal damage frees the weapon, and after a frame OnWeapon is back on it.
		StatsOf(hero).DoDamage(1000, 0);
		Engine.Frame();
		Assert.Null(weapon.GetComponent<WeaponMain>().player);
		Assert.NotNull(weapon.GetComponent<OnWeapon>());
	}

	[Fact]
	public void Job27_WeaponHitDamageCritOwnFighterLifeStealDisarm()
	{
		MainConfig config = Armed(out WeaponMain weapon);
		GameObject bot = config.players[1];
		Stats botStats = StatsOf(bot), hero = StatsOf(config.players[0]);
		// The second hit falls inside the 0.5 s cooldown of the first, so only one 14-point hit
		// lands: 100 - 14 = 86.
		Hit(weapon, bot);
		Hit(weapon, bot);
		Assert.Equal(86f, botStats.hp, 3);
		Assert.Equal("14", Label("dmgText(Clone)"));
		Engine.Run(1.5f);
		// A certain crit deals 21, which is 1.5 times 14, shown as "!21" in red: 86 - 21 = 65.
		weapon.chanceCrit = 100;
		Hit(weapon, bot);
		Assert.Equal(65f, botStats.hp, 3);
		Assert.Equal(("!21", Color.red), (Label("dmgText(Clone)"), Find("dmgText(Clone)").GetComponent<TextMesh>().color));
		Engine.Run(0.6f);
		Hit(weapon, config.players[0]);
		Assert.Equal(100f, hero.hp);

		// The bot takes the only loose weapon, so the disarm below has something to remove.
		GameObject botWeapon = GameObject.FindGameObjectsWithTag("WeaponFree").Single();
		Engine.Collide(botWeapon, bot);
		Assert.Equal(botWeapon, bot.GetComponent<Controll>().weapon);
		Engine.Run(0.6f);
		hero.hp = 50;
		weapon.chanceCrit = 0;
		weapon.lifeSteal = 50;
		weapon.chanceDisarm = 100;
		// Half of the 14 damage returns to the holder (50 + 7 = 57), and a certain disarm empties
		// the bot's hands.
		Hit(weapon, bot);
		Assert.Equal(57f, hero.hp, 3);
		Assert.Null(bot.GetComponent<Controll>().weapon);
	}

	[Fact]
	public void Job27_WeaponTraitsFireAndCameraShake()
	{
		MainConfig config = Armed(out WeaponMain weapon);
		weapon.fireDamage = 20;
		weapon.stunCoeficient = 2;
		weapon.chanceDisarm = 20;
		Engine.Run(0.5f);
		foreach (string effect in new[] { "fireWeapon(Clone)", "electicWeapon(Clone)", "sunWeapon(Clone)" })
			Assert.Equal(weapon.transform, Find(effect).transform.parent);
		weapon.chanceDisarm = 0;
		GameObject bot = config.players[1];
		// A speed-0 touch still ignites the bot: fireDamage lands on the bot's parent with dmg 20
		// and the flame under the bot.
		Hit(weapon, bot, 0);
		Assert.Equal(20f, bot.transform.parent.GetComponent<fireDamage>().dmg);
		Assert.Equal(bot.transform, Find("flameEffect(Clone)").transform.parent);
		Engine.Run(0.6f);
		Hit(weapon, bot);
		Engine.Frame();
		// The full-speed hit moves the camera off the origin, and it settles back within a second.
		Assert.NotEqual(Vector3.zero, Camera.main.transform.position);
		Engine.Run(1f);
		Assert.Equal(Vector3.zero, Camera.main.transform.position);
		// The fire has run out by now: the bot lost 14 to the hit and 20 to the fire, and with
		// fireDamage gone a new hit can ignite it again.
		Engine.Run(8.9f);
		Assert.Equal(100f - 14f - 20f, StatsOf(bot).hp, 3);
		Assert.Null(bot.transform.parent.GetComponent<fireDamage>());
		Assert.Null(Find("flameEffect(Clone)"));
		Hit(weapon, bot);
		Assert.NotNull(bot.transform.parent.GetComponent<fireDamage>());
	}

	[Fact]
	public void Job28_StatsRegenHealReviveAndStun()
	{
		Save();
		MainConfig config = Level("multiplayer");
		Engine.Frame();
		Stats hero = StatsOf(config.players[0]);
		Assert.Equal(100f, hero.maxHp);
		hero.hp = 50;
		hero.regenHp = 2;
		// With regenHp 2, the test expects a single gain of 2 within 5.1 s.
		Engine.Run(5.1f);
		Assert.Equal(52f, hero.hp);
		Assert.Null(Find("restoreHp(Clone)"));
		hero.RestoreHp(10);
		Assert.Equal(("+10", true), (Label("restoreHp(Clone)"), Find("restoreHp(Clone)").GetComponent<dmgTextEffect>().enabled));
		// A heal past maxHp stops at 100 and fills the bar to scale 1.
		hero.RestoreHp(1000);
		Assert.Equal(100f, hero.hp);
		Assert.Equal(1f, Find("bar").transform.localScale.x);

		Controll c = config.players[0].GetComponent<Controll>();
		// Stun adds up, 1 then 2. The 60 damage taken leaves the bar at 40 / 100 = 0.4.
		hero.DoDamage(10, 1);
		Assert.Equal(1f, c.stun, 3);
		hero.DoDamage(50, 1);
		Assert.Equal(2f, c.stun, 3);
		Assert.Equal(0.4f, Find("bar").transform.localScale.x, 3);
		hero.stunResist = -5;
		hero.DoDamage(30, 0.5f);
		Assert.Equal((-0.8f, 0.2f), (hero.stunResist, c.stun), new Approx());
		hero.chanceRevive = 100;
		hero.DoDamage(1000, 0);
		Assert.Equal(100f, hero.hp);
		Assert.NotNull(Find("effectRevive(Clone)"));
	}

	/// <summary>
	/// Compares both floats within 1e-4. GetHashCode returns 0 for every pair, so equality rests on
	/// Equals alone.
	/// </summary>
	class Approx : System.Collections.Generic.IEqualityComparer<(float, float)>
	{
		public bool Equals((float, float) a, (float, float) b) { return System.Math.Abs(a.Item1 - b.Item1) < 1e-4 && System.Math.Abs(a.Item2 - b.Item2) < 1e-4; }
		public int GetHashCode((float, float) a) { return 0; }
	}

	[Fact]
	public void Job28_DeathLimbsAndHpBar()
	{
		Save();
		// No frame has run yet, so the hp bar is still the bot's child and can be found there;
		// after the frame it is detached.
		MainConfig config = Scenes.Level("multiplayer");
		GameObject bot = config.players[1], root = bot.transform.parent.gameObject;
		GameObject hpRoot = bot.transform.Cast<Transform>().First(t => t.name == "hpBar").gameObject;
		GameObject lerp = new GameObject("trail");
		// The trail starts inactive, so mainHpBar is set before AddComponent could wake the
		// lerpVector3; activating it then wakes it with the field filled.
		lerp.SetActive(false);
		lerp.AddComponent<lerpVector3>().mainHpBar = hpRoot.GetComponent<hpBar>().hpbar;
		lerp.SetActive(true);
		Engine.Frame();
		Assert.Null(hpRoot.transform.parent);
		Assert.Equal(Color.red, Scenes.Child(hpRoot.GetComponent<hpBar>().hpbar, "levelbar_shkala").GetComponent<SpriteRenderer>().color);
		bot.transform.position = new Vector3(7, 3, 0);
		StatsOf(bot).DoDamage(50, 0);
		Engine.Run(2f);
		Assert.Equal(bot.transform.position, hpRoot.transform.position);
		Assert.Equal(0.5f, lerp.transform.localScale.x, 2);
		// Death counts once, destroys the body and its bar, and strips the head's joints. The head
		// itself goes after 15.1 s.
		StatsOf(bot).DoDamage(1000, 0);
		Engine.Frame();
		Assert.Equal(1, config.deathNum);
		Gone(bot);
		Gone(hpRoot);
		GameObject head = Scenes.Child(root, "head");
		Assert.Null(head.GetComponent<bodyPointFix>());
		Assert.Null(head.GetComponent<HingeJoint2D>());
		Engine.Run(15.1f);
		Gone(head);
	}

	[Fact]
	public void Job29_BotSetupsByWinCoefKillsAndStoryLevel()
	{
		Save();
		Stats Bot(MainConfig config) => StatsOf(config.players[config.players.Length - 1]);
		GameObject botBody = Level("multiplayer").players[1];
		Assert.Equal(8, botBody.GetComponent<BOT>().Difficult);
		Assert.Equal("head0", Scenes.Child(botBody.transform.parent.gameObject, "head").GetComponent<SpriteRenderer>().sprite.name);
		Assert.NotNull(Find("weapon1(Clone)"));
		Assert.False(botBody.GetComponent<Controll>().startFight);

		// A winCoef of 12 lifts the bot above the default save's difficulty 8; that bot's BOT sits
		// on the first child of its transform.
		PlayerPrefs.SetInt("winCoef", 12);
		Stats bot = Bot(Level("multiplayer"));
		Engine.Frame();
		Assert.InRange(bot.maxHp, 152, 243);
		Assert.InRange(bot.stunResist, -0.8f, -0.1f);
		Assert.InRange(bot.GetComponent<Transform>().Cast<Transform>().First().GetComponent<BOT>().Difficult, 9, 10);

		Save("26");
		MainConfig story = Level("story");
		Engine.Frame();
		Assert.InRange(Bot(story).maxHp, 150, 170);
		Assert.True(story.players[1].GetComponent<Controll>().startFight);
		Assert.NotEqual("head0", Scenes.Child(story.players[1].transform.parent.gameObject, "head").GetComponent<SpriteRenderer>().sprite.name);

		Level("survival");
		Engine.Frame();
		GameObject survivor = GameObject.FindGameObjectsWithTag("Hero").Last();
		Assert.Equal((3, 40f, true), (survivor.GetComponent<BOT>().Difficult, StatsOf(survivor).maxHp, survivor.GetComponent<Controll>().startFight));
	}

	[Fact]
	public void Job30_SurvivalSpawnsABotAtStartAndAfterEachKill()
	{
		Save();
		MainConfig config = Scenes.Level("survival");
		// The spawn points are set far apart so each bot's x shows which one was used.
		Find("resp1").transform.position = new Vector3(10, 0, 0);
		Find("resp2").transform.position = new Vector3(-40, 0, 0);
		Engine.Frame();
		GameObject bot = GameObject.FindGameObjectsWithTag("Hero").Last();
		Assert.Equal(10f, bot.transform.position.x);
		Engine.Frame();
		// The hero's root moves to -30, near resp2, before the kill. Two frames later, one new bot
		// stands at -40, beside the hero.
		config.players[0].transform.parent.position = new Vector3(-30, 0, 0);
		StatsOf(bot).DoDamage(1000, 0);
		Engine.Frame();
		Engine.Frame();
		Assert.Equal(("1", 2), (Label("t_death"), GameObject.FindGameObjectsWithTag("Hero").Length));
		Assert.Equal(-40f, GameObject.FindGameObjectsWithTag("Hero").Last().transform.position.x);
	}

	[Fact]
	public void Job31_EquippedWeaponSpawnsWithItsUpgrades()
	{
		Save("5", "3;0;2;10;4;30;6;-10;2");
		PlayerPrefs.SetInt("f1", 2);
		MainConfig config = Level("multiplayer");
		Engine.Frame();
		WeaponMain w = Find("weapon3(Clone)").GetComponent<WeaponMain>();
		Assert.Equal((20f, 4f, 6f, 10f), (w.damage, w.chanceCrit, w.chanceDisarm, w.fireDamage));
		Assert.Equal(0.3f, w.stunCoeficient, 4);
		Assert.Equal((0.9f, 2f), (w.GetComponent<Rigidbody2D>().mass, w.GetComponent<Rigidbody2D>().drag));
		Assert.Equal(config.players[0].transform.parent.position, w.transform.position);
		Assert.Null(Find("weaponRespawn").GetComponent<weaponRespawn>());
	}

	[Fact]
	public void Job32_RewardRollsLabelsAndButtons()
	{
		PlayerPrefs.SetString("StoryLevel", "4");
		// Each roll wipes all saved values first, so the counters read afterwards hold only that
		// roll's reward.
		GetResources Roll(bool reward)
		{
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetString("StoryLevel", "4");
			GetResources res = Object.Instantiate(Scenes.Resources("res", reward), Vector3.zero, Quaternion.identity).GetComponent<GetResources>();
			Engine.Frame();
			return res;
		}
		GetResources r = Roll(false);
		// A false reward flag removes buttonReward and keeps buttonOk; true removes buttonOk.
		Gone(r.buttonReward);
		Assert.NotNull(r.buttonOk);
		r.StoryModeRes();
		Assert.InRange(Int("gold"), 1200, 2400);
		Assert.InRange(Int("gem"), 3, 7);
		Assert.InRange(Int("wood"), 6, 12);
		Assert.Equal(("" + Int("gold"), "" + 3 * Int("gold"), Color.green), (Label("r_gold"), Label("r_gold2"), Find("r_gold2").GetComponent<TextMesh>().color));
		Assert.Equal(("", 0), (Label("r_scroll"), Int("scrollUpgrade")));

		r = Roll(true);
		Gone(r.buttonOk);
		r.StoryModeResDefeat();
		Assert.Equal(0, Int("gem"));
		Assert.InRange(Int("gold"), 350, 700);
		Roll(false).MultiplayerModeRes(1);
		Assert.InRange(Int("gold"), 400, 800);
		Assert.InRange(Int("wood"), 4, 9);
		Roll(false).MultiplayerModeRes(2);
		Assert.InRange(Int("gold"), 270, 540);
		Roll(false).SurvivalModeRes(10);
		Assert.InRange(Int("gold"), 1250, 2500);
		Assert.InRange(Int("gem"), 3, 6);
		Assert.InRange(Int("wood"), 11, 22);
	}

	[Fact]
	public void Job33_RewardWeaponSpawnsBesideTheHeroAndResumesTime()
	{
		Save();
		Level("multiplayer");
		GameObject reward = new GameObject("reward");
		reward.AddComponent<rewardWeaponInGame>();
		// Time is stopped first, so the check below shows CreateWeapon restoring timeScale to 1.
		Time.timeScale = 0;
		reward.GetComponent<rewardWeaponInGame>().CreateWeapon();
		Engine.Frame();
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(new Vector3(-0.5f, 0, 0), Find("weapon0(Clone)").transform.position);
		Assert.Equal(new Vector3(-0.5f, 0, 0), Find("weaponHere(Clone)").transform.position);
		Gone(reward);
	}
}
