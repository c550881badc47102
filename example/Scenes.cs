// The host's part of a scene load: builds the named objects that the scripts look up (the engine
// scenes themselves are not written), sets their inspector fields while the scene root is
// inactive, then activates it so Awake runs. Shared by the example and the tests.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// The scene root of the load in progress: Obj parents to it when no parent is given. Begin
	/// makes a new, inactive one each load so no Awake runs while fields are still being set, and
	/// End activates it.
	/// </summary>
	static GameObject root;
	/// <summary>
	/// Counts the buttons made since Begin; Button uses it to give each one its own x position.
	/// </summary>
	static int buttons;

	/// <summary>
	/// Parents to the given object, or else to the current root, so with no parent it needs Begin
	/// to have run first. A child of a prefab asset becomes part of that asset.
	/// </summary>
	public static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged")
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.parent = (parent ?? root).transform;
		go.transform.localPosition = Vector3.zero;
		return go;
	}

	public static TextMesh Text(string name, GameObject parent = null)
	{
		return Obj(name, parent).AddComponent<TextMesh>();
	}

	// A clickable world-space button; each one gets a place of its own.
	public static GameObject Button(string name, GameObject parent = null, string tag = "Button")
	{
		GameObject b = Obj(name, parent, tag);
		b.AddComponent<BoxCollider2D>();
		b.AddComponent<SpriteRenderer>();
		// The buttons sit in a row at y 1000, 3 units apart, far from the other objects at the
		// origin. For example, the first is at (1000, 1000) and the third at (1006, 1000). Program
		// clicks one at its position minus the camera's, because ScreenToWorldPoint adds the
		// camera position back.
		b.transform.position = new Vector3(1000 + 3 * buttons++, 1000, 0);
		return b;
	}

	/// <summary>
	/// Looks only at direct children and returns the first with that name, or null when none
	/// matches.
	/// </summary>
	public static GameObject Child(GameObject go, string name)
	{
		foreach (Transform t in go.transform) if (t.name == name) return t.gameObject;
		return null;
	}

	/// <summary>
	/// Engine.Clear goes first, so the previous scene's objects are destroyed and the scene number
	/// is taken from the last LoadLevel. Then it builds what every scene shares: the
	/// MainCamera-tagged camera that Camera.main finds by tag, ADS, the weapon collector and the
	/// skin collector.
	/// </summary>
	static void Begin()
	{
		Engine.Clear();
		buttons = 0;
		root = new GameObject("Scene");
		root.SetActive(false);
		GameObject cam = Obj("Main Camera", null, "MainCamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<CameraShake>();
		Obj("ADS").AddComponent<ads_go>();
		GameObject wc = Obj("_WeaponCollector");
		wc.AddComponent<WeaponCollector>().Weapons = new GameObject[30];
		// Weapon prefabs by index 0..29, as item records store them. The indices used here, such
		// as 20 in the shop or Random.Range(10,25) giving 10..24, all fall inside this range.
		for (int i = 0; i < 30; i++) wc.GetComponent<WeaponCollector>().Weapons[i] = Weapon(i);
		SkinCollector skins = Obj("_SkinCollector").AddComponent<SkinCollector>();
		skins.head = new Sprite[8];
		// Heads 0..7, the indices Controll.SetSkin can ask for.
		for (int i = 0; i < 8; i++) skins.head[i] = new Sprite { name = "head" + i };
	}

	// Activates the scene root, as a scene load does: Awake runs on every active object.
	static void End() { root.SetActive(true); }

	/// <summary>
	/// A weapon prefab kept as an asset, so Find misses it and its scripts wait until it is cloned.
	/// The joint stays disabled until a pickup joins it to a body.
	/// </summary>
	static GameObject Weapon(int n)
	{
		GameObject w = Engine.Prefab("weapon" + n);
		w.AddComponent<Rigidbody2D>();
		w.AddComponent<BoxCollider2D>();
		w.AddComponent<AudioSource>();
		w.AddComponent<LineRenderer>();
		w.AddComponent<DistanceJoint2D>().enabled = false;
		w.AddComponent<OnWeapon>();
		WeaponMain wm = w.AddComponent<WeaponMain>();
		wm.weaponName = "Weapon " + n;
		// The base damage; AdditionalStats adds the item's attack upgrade, field 3, on top of it.
		wm.damage = 10;
		Obj("weap2", w).AddComponent<SpriteRenderer>().sprite = new Sprite { name = "icon" + n };
		Obj("freeWeapon", w);
		Obj("effectHitWeapon", w);
		return w;
	}

	/// <summary>
	/// Builds the menu scene inside the inactive root and activates it last, so every inspector
	/// field is set before any Awake.
	/// </summary>
	public static Menu Menu()
	{
		Begin();
		GameObject menu = Obj("Menu");
		menu.AddComponent<AudioSource>();
		Menu m = menu.AddComponent<Menu>();
		// The item template is an asset tagged "Item", with a "frame" child.
		GameObject item = Engine.Prefab("item");
		item.tag = "Item";
		item.AddComponent<SpriteRenderer>();
		item.AddComponent<BoxCollider2D>();
		Obj("frame", item).AddComponent<SpriteRenderer>();
		m.itemPrefab = item;
		m.upgradeWeaponPanel = UpgradePanel();
		foreach (string n in new[] { "weapSelect", "tutorial_Hand", "redMarkerOnline", "redMarkerItems", "redMarkerAchi",
			"multiplayerSelect", "pickItem", "bg_buttonMain", "storyView", "ShopMenu", "shopButtonSelect", "ItemMenus",
			"itemButtonSelect", "0.weapon" })
			Obj(n);
		Obj("itemsView").transform.position = new Vector3(500, 500, 0);
		foreach (string n in new[] { "t_gold", "t_gem", "t_numChapter", "t_rankPlace", "t_wins", "t_lose", "t_survDeath" })
			Text(n);
		Text("itemsCharacteristics").gameObject.AddComponent<itemSelected>();
		Text("100.Character").gameObject.AddComponent<characterSkills>();
		Obj("s_skillUpgrade").AddComponent<AudioSource>();
		Obj("s_upgradeWeapon").AddComponent<AudioSource>();
		Obj("InputField").AddComponent<InputField>();
		Obj("InputField2").AddComponent<InputField>();
		// The prizes and amounts are matched by index: sector 0 pays 500 gold, sector 3 one
		// upgrade scroll. With four sectors, the wheel turns i*90 degrees.
		Spin spin = Obj("400.Ruletka").AddComponent<Spin>();
		spin.prizes = new[] { "gold", "gem", "fireRune", "scrollUpgrade" };
		spin.amounts = new[] { 500, 5, 2, 1 };
		foreach (string n in new[] { "b_arrowRight", "b_arrowLeft", "b_spin", "b_spinMenu", "b_achievements", "b_freeSpin",
			"b_info", "b_sound", "b_shop", "b_story", "b_online", "b_items", "b_shopRew", "b_play", "b_insta",
			"b_playMultiplayer", "b_additem", "b_delete", "b_buyMoney", "b_buyMoney_gem", "b_equip", "b_upgrade",
			"b_weapons", "b_character", "b_craft", "b_skin", "b_offerDay", "b_chests", "b_resources", "b_other",
			"b_skillLevelUp", "b_1v1", "b_5players", "b_5noweapon" })
			Button(n);
		GameObject rate = Obj("RateItPanel");
		Button("b_rateIt", rate);
		Button("b_notNow", rate);
		// Pays 30 gems once the "wins" count reaches 3.
		buttonAchivements achi = Button("b_achi").AddComponent<buttonAchivements>();
		achi.prefName = "wins";
		achi.goal = 3;
		achi.gem = 30;
		// Sells 100 wood for 10 gems.
		shopItem shop = Button("b_shopItem").AddComponent<shopItem>();
		shop.price = 10;
		shop.prefName = "wood";
		shop.amount = 100;
		// The shop entry is the parent of its b_buyWeap button and sells weapon 20 for 3000 gold.
		GameObject entry = Obj("shopEntry");
		itemShopWeapon sw = entry.AddComponent<itemShopWeapon>();
		sw.weaponNum = 20;
		sw.price = 3000;
		Button("b_buyWeap", entry);
		// b_destroyParent sits two levels under "dialog", while b_destroyParent2 sits directly
		// under "dialog2".
		Button("b_destroyParent", Obj("panel", Obj("dialog")));
		Button("b_destroyParent2", Obj("dialog2"));
		End();
		return m;
	}

	/// <summary>
	/// The upgrade panel is built as an asset. Its rune buttons, b_close included, carry the tag
	/// "Rune".
	/// </summary>
	static GameObject UpgradePanel()
	{
		GameObject p = Engine.Prefab("upgradePanel");
		p.AddComponent<weaponUpgradePanel>();
		foreach (string n in new[] { "runeSelectBg", "upgradeButtonPanel", "bb_upgradeScrollIco", "weaponIconUpgrade" })
			Obj(n, p).AddComponent<SpriteRenderer>();
		foreach (string n in new[] { "t_runeCost", "t_fireRune", "t_starRune", "t_lightningRune", "t_sunRune", "t_waterRune", "t_scrollUpgrade" })
			Text(n, p);
		foreach (string n in new[] { "rune_fire", "rune_star", "rune_lightning", "rune_sun", "rune_water", "scroll_upgrade", "b_close" })
			Button(n, p, "Rune");
		Button("bb_upgrade", p);
		Button("bb_upgradeScroll", p);
		return p;
	}

	// The weekly reward panel "WeekReward" with its ten day planes, added to a menu scene.
	public static weeklyReward WeekReward()
	{
		GameObject w = new GameObject("WeekReward");
		w.SetActive(false);
		weeklyReward wr = w.AddComponent<weeklyReward>();
		for (int i = 1; i <= 10; i++) Obj("d" + i, w).AddComponent<SpriteRenderer>();
		Obj("daySelecter", w);
		GameObject chest = Engine.Prefab("ChestOpen");
		chest.AddComponent<ChestAnimOpen>();
		wr.ChestOpen = chest;
		// Named "dailyReward", so Resources gives it the b_receive2dailyRew button.
		wr.dailyReward = Resources("dailyReward", true);
		Button("b_getRewards", w);
		w.SetActive(true);
		return wr;
	}

	// A reward screen's GetResources with its fourteen labels, the "2" labels for the tripled
	// amounts, and the OK and reward buttons.
	public static GameObject Resources(string name, bool showReward, GameObject parent = null)
	{
		// With no parent it is a prefab asset. With a parent it joins that hierarchy, which is
		// still an asset when the parent is one, as in ResultScreen.
		GameObject r = parent == null ? Engine.Prefab(name) : Obj(name, parent);
		GetResources res = r.AddComponent<GetResources>();
		res.ShowReward = showReward;
		foreach (string n in new[] { "gold", "gem", "fire", "star", "sun", "lightning", "water", "scroll", "wood", "rock", "iron", "powder", "lava", "diamond" })
		{
			// The fields are set by reflection, so each of the fourteen names must be a public
			// field of GetResources. Otherwise GetField returns null and the SetValue call throws.
			typeof(GetResources).GetField(n).SetValue(res, Text("r_" + n, r).gameObject);
			Text("r_" + n + "2", r);
		}
		res.buttonOk = Obj("buttonOk", r);
		// The daily reward screen's reward button is b_receive2dailyRew, which Menu handles.
		res.buttonReward = name == "dailyReward" ? Button("b_receive2dailyRew", r) : Obj("buttonReward", r);
		return r;
	}

	// The result screen prefab: victoryMainPrefab with its resources and buttons.
	static GameObject ResultScreen(string name, bool defeat)
	{
		GameObject v = Engine.Prefab(name);
		victoryMainPrefab vm = v.AddComponent<victoryMainPrefab>();
		vm.defeat = defeat;
		// Here the name is not "dailyReward", so the reward button is a plain object.
		vm.resurces = Resources("resurces", true, v);
		vm.resurcesBg = Obj("resurcesBg", v);
		vm.resurcesBg.AddComponent<SpriteRenderer>();
		vm.resurcesContain = Obj("resurcesContain", v);
		vm.textVictory = Obj("textVictory", v);
		GameObject panel = Obj("buttonsPanel", v);
		foreach (string n in new[] { "b_nextLevel", "b_restart", "b_exit", "b_receive2" })
			Button(n, panel);
		return v;
	}

	// A fighter: root (Stats) with "_BodyMain" (Controll), "head", a limb and the hp bar.
	public static GameObject Fighter(string name, GameObject parent, bool asset = false)
	{
		GameObject f = asset ? Engine.Prefab(name) : Obj(name, parent);
		Stats s = f.AddComponent<Stats>();
		s.hp = 100;
		f.AddComponent<AudioSource>();
		// The body carries the "Hero" tag and the Controll component.
		GameObject body = Obj("_BodyMain", f, "Hero");
		body.AddComponent<Controll>();
		body.AddComponent<Rigidbody2D>();
		body.AddComponent<BoxCollider2D>();
		foreach (string n in new[] { "head", "arm" })
		{
			GameObject limb = Obj(n, f, "ForHit");
			limb.AddComponent<SpriteRenderer>();
			limb.AddComponent<HingeJoint2D>();
			limb.AddComponent<bodyPointFix>();
			limb.AddComponent<BoxCollider2D>();
		}
		GameObject hp = Obj("hpBar", body);
		GameObject bar = Obj("bar", Obj("barHolder", hp));
		Obj("levelbar_shkala", bar).AddComponent<SpriteRenderer>();
		// The bar object is handed to hpBar, two levels below hpBar itself.
		hp.AddComponent<hpBar>().hpbar = bar;
		return f;
	}

	// A level with the hero (players[0]) and one bot. mode is "story", "multiplayer" or "survival";
	// dialog, "weapon" or "scroll", puts the chest "Dialog" in place of the victory screen.
	public static MainConfig Level(string mode, string dialog = null)
	{
		Begin();
		GameObject mc = Obj("_MainConfig");
		MainConfig config = mc.AddComponent<MainConfig>();
		// At most one of the three mode flags is set; any other mode string leaves all three
		// false.
		config.StoryMode = mode == "story";
		config.multiplayerMode = mode == "multiplayer";
		config.survival = mode == "survival";
		config.victoryMainPrefab = ResultScreen("victory", false);
		config.defeatMainPrefab = ResultScreen("defeat", true);
		// The hero is placed at x -5 and the bot at x 5, facing each other across the origin.
		GameObject hero = Fighter("HERO", null);
		hero.transform.position = new Vector3(-5, 0, 0);
		Obj("weaponRespawn", hero).AddComponent<weaponRespawn>();
		Button("b_play", Obj("pauseMenu"));
		foreach (string n in new[] { "Joystick", "Canvas", "ButtonPause", "t_onlineUnlocked", "fireWeapon",
			"electicWeapon", "sunWeapon", "flameEffect", "weaponHere", "resp1", "resp2" })
			Obj(n);
		Obj("releaseButton").AddComponent<UnityEngine.UI.Button>();
		Obj("effectRevive").AddComponent<effectRevive>();
		foreach (string n in new[] { "dmgText", "restoreHp" })
			Text(n).gameObject.AddComponent<dmgTextEffect>().enabled = false;
		GameObject rate = Obj("RateItPanel");
		Button("b_rateIt", rate);
		Button("b_ratebad", rate);
		GameObject revive = Obj("reviveHero");
		revive.AddComponent<rewardRevive>();
		GameObject offer = Obj("offer", revive);
		foreach (string n in new[] { "b_receiveRevive", "b_notNeedRevive", "b_notNeed" })
			Button(n, offer);
		// In survival the bot is only a prefab for survivalRespawn, so players holds the hero
		// alone, and deathForWin is 1000.
		if (mode == "survival")
		{
			Text("t_death");
			config.players = new[] { Child(hero, "_BodyMain") };
			config.deathForWin = 1000;
			GameObject bot = Fighter("BOT", null, true);
			Child(bot, "_BodyMain").AddComponent<BOT>();
			Child(bot, "_BodyMain").AddComponent<SetBotSurvival>();
			mc.AddComponent<survivalRespawn>().botPrefab = bot;
		}
		else
		{
			// SetBotStoryMode is used only for "story"; "multiplayer" and any other mode get
			// SetBotParams.
			GameObject bot = Fighter("BOT", null);
			bot.transform.position = new Vector3(5, 0, 0);
			GameObject body = Child(bot, "_BodyMain");
			body.AddComponent<BOT>();
			if (mode == "story") body.AddComponent<SetBotStoryMode>();
			else body.AddComponent<SetBotParams>();
			// players[0] is the hero's body and players[1] the bot's; Program reads the bot from
			// players[1].
			config.players = new[] { Child(hero, "_BodyMain"), body };
		}
		// The inactive "Dialog" takes the victory screen's place and keeps the real one in
		// endLevelPref. Any value other than "weapon" gives the scroll version.
		if (dialog != null)
		{
			// The chest objects stay active in the scene, so the bonus scripts can Find them and
			// clone them at the camera.
			GameObject d = Obj("Dialog");
			if (dialog == "weapon") d.AddComponent<NewWeaponBonus>().endLevelPref = config.victoryMainPrefab;
			else d.AddComponent<NewWeaponBonusScroll>().endLevelPref = config.victoryMainPrefab;
			config.victoryMainPrefab = d;
			d.SetActive(false);
			GameObject chest = Obj("ChestOpenInGame");
			Button("b_equip", chest);
			Button("b_destroyParent", chest);
			GameObject scroll = Obj("ChestOpenScrollInGame");
			Button("b_receiveScroll", scroll);
			Button("b_destroyParent2", scroll);
		}
		// End comes last, so Awake runs on everything with its fields already set.
		End();
		return config;
	}
}
