/*
 * Runs the main menu scene. On the first launch it seeds the saved progress in PlayerPrefs. After
 * that, each frame it reads the two text fields and sends clicks, found by a 2D raycast, either to
 * HitButton or to item selection. Panels are switched by moving transforms to fixed offsets, not
 * by enabling them. PlayerPrefs is the shared store, and items, lastItem and weapon are cached
 * copies of it. The inventory is a ';'-separated list of numeric ids, and each id is itself a key
 * whose value holds the item's ';'-separated parameters. AddWeaponItem, CreateWeaponItem and
 * DeleteWeaponItem change that list, and UpdateItemsView redraws the grid from it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class Menu : MonoBehaviour
{
/// <summary>
/// Scene name that b_play loads. A StoryLevel below 18 is used as the name directly; otherwise a
/// random 18–24 is used, since Random.Range excludes its int maximum.
/// </summary>
public string sceneNameLoad;
	/// <summary>
	/// Cached copy of the PlayerPrefs "items" list, for example "1;2;5". It must be written back
	/// after every change.
	/// </summary>
	public string items;
	/// <summary>
	/// Work buffer for the parameter string of the entry being added.
	/// </summary>
	public string itemOne;
	/// <summary>
	/// Highest inventory id handed out so far. Each add increments it before use, so from 0 the
	/// first new id is 1.
	/// </summary>
	public int lastItem;
	/// <summary>
	/// Name of the last clicked item tile, which is its inventory id because UpdateItemsView names
	/// each tile that way.
	/// </summary>
	private string selectedItem;
	private string weapon;
	public GameObject itemPrefab;
	public GameObject upgradeWeaponPanel;
	private GameObject pickItem;
	private GameObject bg_buttonMain;
	private GameObject weapSelect;
	/// <summary>
	/// Selected play mode: 0 story, 1 survival, 2 training. The arrow buttons cycle it.
	/// </summary>
	private int storyModeNum;
	/// <summary>
	/// Reward timer. At 0 it is idle. b_insta sets it to 1, and Update adds deltaTime until it
	/// passes 3, roughly two seconds later. The reward is then paid and the timer parked at -9999
	/// so it stops.
	/// </summary>
	private float instaRew;

	private void Awake() 
	{
		weapSelect = GameObject.Find("weapSelect");

		// GetInt returns 0 for a missing key, so this block runs until firstStart is written
		// below.
		if (PlayerPrefs.GetInt("firstStart") == 0) 
		{
			PlayerPrefs.SetInt("winCoef", 6);
			PlayerPrefs.SetInt("RateTimer", -99999);
			PlayerPrefs.SetInt("noads", 1);
			PlayerPrefs.SetInt("DoWeapRew", -3);
			PlayerPrefs.SetString("MultiplayerMode", "multiplayer1v1");
			PlayerPrefs.SetString("Name","Player " + UnityEngine.Random.Range(3111, 9878));
			PlayerPrefs.SetInt("gold", 2000);
			PlayerPrefs.SetInt("gem", 15);
			PlayerPrefs.SetInt("charLevel",1);
			PlayerPrefs.SetInt("s0",1);
			// Runs before Start has loaded items and lastItem from PlayerPrefs, so this add builds
			// on the fields' serialized values. Because "weapon" is still empty, the new item is
			// also equipped.
			AddWeaponItem(1);
			PlayerPrefs.SetString("StoryLevel","1");
			PlayerPrefs.SetInt("firstStart", 1);
			PlayerPrefs.SetInt("rank",99);
			if (GameObject.Find("WeekReward")) {
				Destroy(GameObject.Find("WeekReward"));
			}
			
			AppMetrica.Instance.ReportEvent ("f_first_start");
			// The tutorial hand is moved into view only on the first start; otherwise it is
			// destroyed.
			GameObject.Find("tutorial_Hand").transform.position = Vector3.zero;
		} 
		else 
		{
			Destroy(GameObject.Find("tutorial_Hand"));
		}
	}

	private void Start() 
	{
		// The online red marker survives only while showOnline is 1; GameType clears the flag.
		if (PlayerPrefs.GetInt("showOnline") != 1) 
		{
			Destroy(GameObject.Find("redMarkerOnline"));
		}

		if (PlayerPrefs.GetString("MultiplayerMode") == "") 
		{
			PlayerPrefs.SetString("MultiplayerMode", "multiplayer1v1");
		}

		if (PlayerPrefs.GetInt("instag") == 1) 
		{
			Destroy(GameObject.Find("b_insta"));
		}
		// Zero deltas write nothing and only refresh the gold and gem labels.
		SetGoldGem(0, 0);
		// int.Parse throws if StoryLevel is empty or not a number. The first-start block writes
		// "1" to prevent that.
		if (int.Parse(PlayerPrefs.GetString("StoryLevel")) < 18) 
		{
			sceneNameLoad = PlayerPrefs.GetString("StoryLevel");
		} 
		else 
		{
			sceneNameLoad = "" + UnityEngine.Random.Range(18, 25);
		}
		GameObject.Find("t_numChapter").GetComponent<TextMesh>().text = PlayerPrefs.GetString("StoryLevel");
		GameObject.Find("InputField").GetComponent<InputField>().text = PlayerPrefs.GetString("Name");

		// Moves the mode highlight onto the saved mode's button. For 1v1 it stays where the scene
		// placed it.
		if (PlayerPrefs.GetString("MultiplayerMode") == "multiplayer5") 
		{
			GameObject.Find("multiplayerSelect").transform.position = GameObject.Find("b_5players").transform.position;
		}

		if (PlayerPrefs.GetString("MultiplayerMode") == "multiplayer5nw") 
		{
			GameObject.Find("multiplayerSelect").transform.position = GameObject.Find("b_5noweapon").transform.position;
		}

		if (PlayerPrefs.GetInt("rank") < 0)
		{
			PlayerPrefs.SetInt("rank",0);
		} 

		GameObject.Find("itemsCharacteristics").SendMessage("SetSelected", "");
		GameObject.Find("t_rankPlace").GetComponent<TextMesh>().text = "" + PlayerPrefs.GetInt("rank");
		GameObject.Find("t_wins").GetComponent<TextMesh>().text = "" + PlayerPrefs.GetInt("wins");
		GameObject.Find("t_lose").GetComponent<TextMesh>().text = "" + PlayerPrefs.GetInt("lose");

		GameObject.Find("t_survDeath").GetComponent<TextMesh>().text = "" + PlayerPrefs.GetInt("SurvDeath");

		pickItem = GameObject.Find("pickItem");
		bg_buttonMain = GameObject.Find("bg_buttonMain");
		// The equip button is pushed off screen until an item tile is clicked.
		GameObject.Find("b_equip").transform.Translate (Vector3.right * -10000);

		// These cached fields must be loaded before UpdateItemsView, which reads them.
		items = PlayerPrefs.GetString("items");
		lastItem = PlayerPrefs.GetInt("lastItem");
		weapon = PlayerPrefs.GetString("weapon");

		UpdateItemsView();

		if (PlayerPrefs.GetInt ("HaveNewWeap") == 1) {
			GameObject.Find ("redMarkerItems").transform.localPosition = new Vector3 (2.71f, 2.16f, 0f);
		}

		// gameModes is 2 after b_playMultiplayer, so coming back from a match reopens the online
		// tab.
		if (PlayerPrefs.GetInt("gameModes") == 2)
		{
			GameType(GameObject.Find("b_online"));
		}

		Constant.instance.setScene (1);
	}

	private void Update() 
	{
		if (instaRew > 0){
			instaRew += Time.deltaTime;
			if (instaRew > 3) {
				SetGoldGem (3000, 40);
				instaRew = -9999;
			}
		}

		// The name is saved whenever the field differs from it and is not empty, so clearing the
		// field keeps the old name.
		if (GameObject.Find ("InputField").GetComponent<InputField> ().text != PlayerPrefs.GetString ("Name") && 
			GameObject.Find ("InputField").GetComponent<InputField> ().text != "") 
		{
			PlayerPrefs.SetString("Name", GameObject.Find("InputField").GetComponent<InputField>().text);
		}

		// Codes typed into InputField2 are checked every frame. Each matching branch overwrites
		// the text, which stops it matching again on the next frame. Only testerprize77 and
		// bigthx888 also keep a PlayerPrefs flag that blocks a second grant.
		if (GameObject.Find("InputField2").GetComponent<InputField>().text == "levelup20") {
			GameObject.Find("InputField2").GetComponent<InputField>().text = "CORRECT! RESTART GAME!";
			PlayerPrefs.SetString("StoryLevel", "20");
			PlayerPrefs.SetInt("winCoef", 10);
		}

		if (GameObject.Find("InputField2").GetComponent<InputField>().text == "testerprize77") {
			GameObject.Find("InputField2").GetComponent<InputField>().text = "CORRECT!";
			if (PlayerPrefs.GetInt ("testerprize77") == 0) {
				PlayerPrefs.SetInt ("testerprize77", 1);
				// Looks up the Menu component by object name instead of using this instance.
				GameObject.Find ("Menu").GetComponent<Menu> ().AddWeaponItem (17);
			}
		}

		if (GameObject.Find("InputField2").GetComponent<InputField>().text == "bigthx888") {
			GameObject.Find("InputField2").GetComponent<InputField>().text = "CORRECT!";
			if (PlayerPrefs.GetInt ("bigthx888") == 0) {
				PlayerPrefs.SetInt ("bigthx888", 1);
				SetGoldGem (70000, 350);
				PlayerPrefs.SetInt ("wood", PlayerPrefs.GetInt ("wood") + 500);
				PlayerPrefs.SetInt ("iron", PlayerPrefs.GetInt ("iron") + 500);
				PlayerPrefs.SetInt ("rock", PlayerPrefs.GetInt ("rock") + 500);
				PlayerPrefs.SetInt ("powder", PlayerPrefs.GetInt ("powder") + 500);
				PlayerPrefs.SetInt ("lava", PlayerPrefs.GetInt ("lava") + 500);
				PlayerPrefs.SetInt ("diamond", PlayerPrefs.GetInt ("diamond") + 500);
			}
		}

		// Sets these balances to absolute values, unlike bigthx888 above, which adds to them.
		if (GameObject.Find("InputField2").GetComponent<InputField>().text == "57055705") {
			GameObject.Find("InputField2").GetComponent<InputField>().text = "CORRECT!";
			PlayerPrefs.SetInt("fireRune", 800);
			PlayerPrefs.SetInt("starRune", 800);
			PlayerPrefs.SetInt("lightningRune", 800);
			PlayerPrefs.SetInt("sunRune", 800);
			PlayerPrefs.SetInt("waterRune", 800);
			PlayerPrefs.SetInt("scrollUpgrade", 800);
			PlayerPrefs.SetInt("gold", 5000000);
			PlayerPrefs.SetInt("gem", 20000);
			PlayerPrefs.SetInt ("wood", 50000);
			PlayerPrefs.SetInt ("iron", 50000);
			PlayerPrefs.SetInt ("rock", 50000);
			PlayerPrefs.SetInt ("powder", 50000);
			PlayerPrefs.SetInt ("lava", 50000);
			PlayerPrefs.SetInt ("diamond", 50000);
		}

		// The text is not replaced here, so the level load happens on the frame the text matches.
		if (GameObject.Find("InputField2").GetComponent<InputField>().text == "videorecord") {
			Application.LoadLevel("videoRecord");
		}

		if (Input.GetMouseButtonDown(0)) 
		{
			// A zero direction and zero distance make the ray a point test, returning the collider
			// under the cursor.
			RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero, 0f);
			if (hit) {
				if (hit.collider.tag == "Button") 
				{
					HitButton(hit.collider.gameObject);
					GetComponent<AudioSource>().Play();
				}
				if (hit.collider.tag == "Item") 
				{
					pickItem.transform.position = hit.collider.transform.position;
					selectedItem = hit.collider.name;
					// Shows the equip button, then hides it again if the clicked item is already
					// equipped.
					GameObject.Find("b_equip").transform.localPosition = new Vector3(5.93f, -0.85f, 0f);
					if (selectedItem == weapon) 
					{
						GameObject.Find("b_equip").transform.position = new Vector3(-10000f, -3f, 0f);
					}
					GameObject.Find("itemsCharacteristics").SendMessage("SetSelected", selectedItem);
					GetComponent<AudioSource>().Play();
				}
			}
		}

		// Keeps the weapSelect marker on the equipped item's tile every frame.
		foreach (Transform child2 in GameObject.Find("itemsView").transform) 
		{
			if (child2.name == weapon) 
			{
				weapSelect.transform.position = child2.position;
			}
		}
	}

	/// <summary>
	/// Dispatches on the clicked object's name. The checks are separate ifs, but the names differ,
	/// so only one of them matches a given button. Every button except the sub-tab ones also gets a
	/// ButtonClickEffect, added only once per object.
	/// </summary>
	private void HitButton(GameObject hit) 
	{
		bool animationButton = true;
		string name = hit.name;

		if (name == "b_arrowRight") 
		{
			StoryModeType(1);
		}

		if (name == "b_arrowLeft") 
		{
			StoryModeType(-1);
		}

		if (name == "b_spin") 
		{
			// A spin costs 12 gems. With fewer gems, the code opens the shop's resources page
			// instead.
			if (PlayerPrefs.GetInt("gem")>=12) 
			{
				SetGoldGem(0,-12);
				GameObject.Find("400.Ruletka").GetComponent<Spin>().DoSpin();
				AppMetrica.Instance.ReportEvent ("b_spin_Buy");
			} 

			else 
			{
				// Main panels are chosen by the Menu's x position: -100 shop, 0 story, 100 online,
				// 200 items, 300 info, 400 spin, 500 achievements.
				GameObject.Find("Menu").transform.position = new Vector3(-100, 0, 0);
				GameObject.Find("ShopMenu").transform.position = new Vector3(0f, 200f, 0f);
				GameObject.Find("shopButtonSelect").transform.position = GameObject.Find("b_resources").transform.position;
				GameObject.Find("bg_buttonMain").transform.position = GameObject.Find("b_shop").transform.position;
			}
		}

		if (name == "b_spinMenu") 
		{
			transform.position = new Vector3(400f, 0f, 0f);
			AppMetrica.Instance.ReportEvent ("b_menu_spinMenu");
		}

		if (name == "b_achievements") 
		{
			GameObject.Find("redMarkerAchi").transform.localPosition = new Vector3(-9999f, 9999f, 0f);
			transform.position = new Vector3(500f, 0f, 0f);
			AppMetrica.Instance.ReportEvent ("b_menu_achievements");
			Constant.instance.openInsert (0);
		}

		if (name == "b_achi") 
		{
			hit.GetComponent<buttonAchivements>().GetAchiv();
		}

		if (name == "b_freeSpin") 
		{
			GameObject.Find("ADS").SendMessage("ShowRewarded", "free_speen");
		}

		if (name == "b_info") 
		{
			transform.position = new Vector3(300f, 0f, 0f);
		}

		if (name == "b_sound") 
		{
			// Flips the volume between 0 and 1. A value in between, such as 0.3, becomes 0.7 and
			// shows the dimmed sprite.
			AudioListener.volume = 1 - AudioListener.volume;
			if (AudioListener.volume == 1) 
			{
				hit.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			} 

			else 
			{
				hit.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.6f);
			}
		}

		if (name == "b_shop" || name == "b_story" || name == "b_online" || name == "b_items" || name == "b_shopRew")
		{
			GameType(hit);
		}

		if (name == "b_play") 
		{
			PlayerPrefs.SetInt("gameModes", 1);
			Application.LoadLevel(sceneNameLoad);
			Constant.instance.openInsert (1);
		}

		if (name == "b_rateIt") 
		{
			PlayerPrefs.SetInt("RateIts", 100);
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("rate_result", 5);
			AppMetrica.Instance.ReportEvent("rate_us", p);
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.IxveVik.minecraft.ragdoll");
			Destroy(GameObject.Find("RateItPanel"));
		}

		if (name == "b_notNow") 
		{
			// Copies bigTimer into RateTimer, postponing the rating prompt to a later check.
			PlayerPrefs.SetInt("RateTimer", PlayerPrefs.GetInt("bigTimer"));
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("rate_result", 1);
			AppMetrica.Instance.ReportEvent("rate_us", p);
			Destroy(GameObject.Find("RateItPanel"));
		}

		if (name == "b_insta") 
		{
			Destroy (GameObject.Find ("b_insta"));
			PlayerPrefs.SetInt ("instag", 1);
			Application.OpenURL("https://www.instagram.com/sample.studio/");
			// Starts the Update timer. The button is destroyed and instag is set, so the reward is
			// only offered once.
			instaRew = 1;
		}

		if (name == "b_playMultiplayer") 
		{
			PlayerPrefs.SetInt("gameModes", 2);
			// Builds a scene name such as "3multiplayer5" from a random 1–5 and the saved mode
			// suffix.
			Application.LoadLevel(UnityEngine.Random.Range(1, 6) + PlayerPrefs.GetString("MultiplayerMode"));
		}

		if (name == "b_additem") 
		{
			AddWeaponItem(UnityEngine.Random.Range(10, 25));
		}

		if (name == "b_delete" && !string.IsNullOrEmpty(selectedItem)) 
		{
			DeleteWeaponItem(selectedItem);
			UpdateItemsView();
		}

		if (name == "b_buyMoney")
		{
			// Clears earlier callbacks so that one finished video pays only this reward. Gold is
			// added only if videoRewarded is invoked.
			Constant.instance.videoRewarded.RemoveAllListeners();
			Constant.instance.videoRewarded.AddListener(delegate {
				int newGold = PlayerPrefs.GetInt ("gold") + 2000;
				PlayerPrefs.SetInt ("gold", newGold);
				GameObject.Find ("t_gold").GetComponent<TextMesh> ().text = "" + PlayerPrefs.GetInt ("gold");
			});
			Constant.instance.openVideo (); 
		}

		if (name == "b_buyMoney_gem")
		{
			Constant.instance.videoRewarded.RemoveAllListeners();
			Constant.instance.videoRewarded.AddListener(delegate {
				int newGem = PlayerPrefs.GetInt ("gem") + 20;
				PlayerPrefs.SetInt ("gem", newGem);
				GameObject.Find ("t_gem").GetComponent<TextMesh> ().text = "" + PlayerPrefs.GetInt ("gem");
			});
			Constant.instance.openVideo (); 
		}

		if (name == "b_shopItem") 
		{
			hit.SendMessage("ButtonPress");
		}

		if (name == "b_destroyParent") 
		{
			// Destroys the button's grandparent; b_destroyParent2 below destroys its parent.
			Destroy(hit.transform.parent.transform.parent.transform.gameObject);
		}

		if (name == "b_destroyParent2") 
		{
			Destroy(hit.transform.parent.transform.gameObject);
		}

		if (name == "b_equip") 
		{
			// selectedItem is set because the equip button only appears after an item tile has
			// been clicked.
			PlayerPrefs.SetString("weapon", this.selectedItem);
			this.weapon = PlayerPrefs.GetString("weapon");
			UpdateItemsView();
			GameObject.Find("b_equip").transform.position = new Vector3(-10000f, -3f, 0f);

			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("events", "equip_weapon");
			AppMetrica.Instance.ReportEvent("weapon_upgrade", p);
			AppMetrica.Instance.SendEventsBuffer();
		}

		if (!string.IsNullOrEmpty(selectedItem) && name == "b_upgrade") 
		{
			// The panel is parented under "0.weapon" and reset to its local origin, so it appears
			// at that object's position.
			GameObject upgradePanel = Instantiate(this.upgradeWeaponPanel, base.transform.position, this.upgradeWeaponPanel.transform.rotation);
			upgradePanel.transform.parent = GameObject.Find("0.weapon").transform;
			upgradePanel.transform.localPosition = Vector3.zero;
			upgradePanel.SendMessage("SetUpgradePanel", this.selectedItem);

			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("events", "see_upgrade_popup");
			AppMetrica.Instance.ReportEvent("weapon_upgrade", p);
			AppMetrica.Instance.SendEventsBuffer();
			Constant.instance.openInsert (0);
		}

		if (name == "b_weapons" || name == "b_character" || name == "b_craft" || name == "b_skin") 
		{
			animationButton = false;
			ItemMenu(hit);
		}

		if (name == "b_offerDay" || name == "b_chests" || name == "b_resources" || name == "b_other") 
		{
			animationButton = false;
			ShopMenu(hit);
		}

		// Costs 30 + 2 × charLevel gems, for example 40 at level 5; without enough gems nothing
		// happens.
		if (name == "b_skillLevelUp" && PlayerPrefs.GetInt ("gem") >= 30 + PlayerPrefs.GetInt ("charLevel") * 2) 
		{
			// Subtracts the same cost that the condition checked, read again from charLevel.
			SetGoldGem(0, (30 + PlayerPrefs.GetInt ("charLevel") * 2) * -1);
			GameObject.Find("100.Character").SendMessage("RandomSkill");
			GameObject.Find("100.Character").SendMessage("UpdateSkillsInfo");
			GameObject.Find("s_skillUpgrade").GetComponent<AudioSource>().Play();
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("upgrade_level", PlayerPrefs.GetInt("charLevel"));
			AppMetrica.Instance.ReportEvent("skills_upgrade", p);
			AppMetrica.Instance.SendEventsBuffer();

		}

		if (name == "b_buyWeap") 
		{
			// The buy logic lives on the button's parent, which is the shop entry.
			hit.transform.parent.gameObject.GetComponent<itemShopWeapon>().BuyItem();
			AppMetrica.Instance.ReportEvent ("b_buyWeapFromShop");
		}

		if (name == "b_1v1" || name == "b_5players" || name == "b_5noweapon") 
		{
			MultiplayerSelectMode(hit);
		}

		if (name == "b_receive2dailyRew") 
		{
			GameObject.Find("ADS").SendMessage("ShowRewarded", "daily_reward");
		}

		if ((animationButton) && (!hit.GetComponent<ButtonClickEffect>())) 
		{
			hit.AddComponent<ButtonClickEffect>();
		}
	}

	/// <summary>
	/// Adds signed deltas to the saved balances, with negative values as spends, and always
	/// refreshes both labels. No lower bound is applied here; the b_spin and skill callers check
	/// the balance first.
	/// </summary>
	public void SetGoldGem(int gold, int gem) 
	{
		if (gold != 0) 
		{
			PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") + gold);
		}

		if (gem != 0) 
		{
			PlayerPrefs.SetInt("gem", PlayerPrefs.GetInt("gem")+gem);
		}

		GameObject.Find("t_gold").GetComponent<TextMesh>().text = "" + PlayerPrefs.GetInt("gold");
		GameObject.Find("t_gem").GetComponent<TextMesh>().text = "" + PlayerPrefs.GetInt("gem");
	}

	private void MultiplayerSelectMode(GameObject btn) 
	{
		// The stored mode string is later used as the scene-name suffix in b_playMultiplayer.
		GameObject.Find("multiplayerSelect").transform.position = btn.transform.position;
		if (btn.name == "b_1v1") 
		{
			PlayerPrefs.SetString("MultiplayerMode", "multiplayer1v1");
		}
		if (btn.name == "b_5players") 
		{
			PlayerPrefs.SetString("MultiplayerMode", "multiplayer5");
		}
		if (btn.name == "b_5noweapon") 
		{
			PlayerPrefs.SetString("MultiplayerMode", "multiplayer5nw");
		}
	}

	/// <summary>
	/// Each shop tab sets the container's local y to a multiple of 100, which brings that page into
	/// place. The b_spin fallback moves it to the resources page at (0,200) directly.
	/// </summary>
	private void ShopMenu(GameObject btn) 
	{
		GameObject itemMenus = GameObject.Find("ShopMenu");
		GameObject.Find("shopButtonSelect").transform.position = btn.transform.position;
		if (btn.name == "b_offerDay") 
		{
			itemMenus.transform.localPosition = new Vector3(0f, 0f, 0f);
			Constant.instance.openInsert(0);
		}
		if (btn.name == "b_chests") 
		{
			itemMenus.transform.localPosition = new Vector3(0f, 100f, 0f);
			Constant.instance.openInsert(0);
		}
		if (btn.name == "b_resources") 
		{
			itemMenus.transform.localPosition = new Vector3(0f, 200f, 0f);
		}
		if (btn.name == "b_other") 
		{
			itemMenus.transform.localPosition = new Vector3(0f, 300f, 0f);
		}
	}

	/// <summary>
	/// Same scheme as ShopMenu for the item sub-pages, with y offsets 0, 100, 200 and 300.
	/// </summary>
	private void ItemMenu(GameObject btn) 
	{
		GameObject itemMenus = GameObject.Find("ItemMenus");
		GameObject.Find("itemButtonSelect").transform.position = btn.transform.position;
		if (btn.name == "b_weapons") 
		{
			itemMenus.transform.localPosition = new Vector3(0f, 0f, 0f);
			Constant.instance.openInsert(0);
		}
		if (btn.name == "b_character") 
		{
			itemMenus.transform.localPosition = new Vector3(0f, 100f, 0f);
			Constant.instance.openInsert(0);
		}
		if (btn.name == "b_craft") 
		{
			itemMenus.transform.localPosition = new Vector3(0f, 200f, 0f);
			Constant.instance.openInsert(0);
		}
		if (btn.name == "b_skin") 
		{
			itemMenus.transform.localPosition = new Vector3(0f, 300f, 0f);
			Constant.instance.openInsert(0);
		}
	}

	private void GameType(GameObject btn) 
	{
		// The highlight first follows the clicked button. b_shopRew opens the shop but then moves
		// the highlight onto b_shop.
		bg_buttonMain.transform.position = btn.transform.position;
		if (btn.name == "b_shopRew") 
		{
			transform.position = new Vector3(-100f, 0f, 0f);
			bg_buttonMain.transform.position = GameObject.Find("b_shop").transform.position;
		}

		if (btn.name == "b_shop") 
		{
			transform.position = new Vector3(-100f, 0f, 0f);
			AppMetrica.Instance.ReportEvent ("b_main_shop");
			Constant.instance.openInsert (2);
		}

		if (btn.name == "b_story") 
		{
			transform.position = new Vector3(0f, 0f, 0f);
			AppMetrica.Instance.ReportEvent ("b_main_story");
			Constant.instance.openInsert (2);
		}

		if (btn.name == "b_online") 
		{
			transform.position = new Vector3(100f, 0f, 0f);
			AppMetrica.Instance.ReportEvent ("b_main_online");
			if (PlayerPrefs.GetInt ("showOnline") == 1) {
				Destroy (GameObject.Find ("redMarkerOnline"));
				PlayerPrefs.SetInt ("showOnline", 0);
			}
		}

		if (btn.name == "b_items") {
			transform.position = new Vector3(200f, 0f, 0f);
			AppMetrica.Instance.ReportEvent ("b_main_items");
			GameObject.Find ("redMarkerItems").transform.localPosition = new Vector3 (2.71f, 999f, 0f);
			PlayerPrefs.SetInt ("HaveNewWeap", 0);
			Constant.instance.openInsert (2);
		}
	}

	/// <summary>
	/// Removes every list entry equal to str, rebuilds "items" and destroys the tile with that
	/// name. The caller redraws the grid afterwards.
	/// </summary>
	private void DeleteWeaponItem(string str)
	{
		GameObject.Find("itemsCharacteristics").SendMessage("SetSelected", "");
		pickItem.transform.Translate(Vector3.up * 9999);

		string[] arrayItemIndex = this.items.Split(";"[0]);
		this.items = "";

		// Makes sure the first kept entry gets no leading ';'. For example, deleting "1" from
		// "1;2;3" gives "2;3".
		int first = 1;
		foreach (string item in arrayItemIndex) 
		{
			if (first == 1) 
			{
				if (item != str) 
				{
					first = 0;
					this.items += item;
				}
			} 
			else 
			{
				if (item != str) 
				{
					this.items += ";" + item;
				}
			}
		}
		PlayerPrefs.SetString("items", this.items);

		// GameObject.Find searches the whole scene, so any active object named str is destroyed,
		// with the tile being the expected match.
		Destroy(GameObject.Find(str));

		GameObject.Find("b_equip").transform.position = new Vector3(-10000f, -3f, 0f);
	}

	/// <summary>
	/// Appends a new id and stores hash under it as the item's parameters.
	/// </summary>
	public void CreateWeaponItem(string hash)
	{
		lastItem++;
		if (this.items != "")
		{
			this.items += ";" + this.lastItem;
		}
		else
		{
			this.items += "" + this.lastItem;
		}
		this.itemOne = hash;

		// Splitting on ';' and rejoining with ';' gives back the same text, so the stored value
		// equals hash.
		string[] arrayItemIndex = this.itemOne.Split(";"[0]);
		int first = 1;
		this.itemOne = "";

		foreach (string item in arrayItemIndex) 
		{
			if (first == 1) 
			{
				first = 0;
				this.itemOne += item;
			} 
			else 
			{
				this.itemOne += ";" + item;
			}
		}
		PlayerPrefs.SetString("" + lastItem, this.itemOne);
		PlayerPrefs.SetString("items", this.items);
		PlayerPrefs.SetInt("lastItem", this.lastItem);
		UpdateItemsView();
	}

	/// <summary>
	/// Adds a new item of type numItem with eight zeroed parameters. It shows the new-item marker
	/// and equips the item when nothing is equipped.
	/// </summary>
	public void AddWeaponItem(int numItem) 
	{
		GameObject.Find("redMarkerItems").transform.localPosition = new Vector3 (2.71f, 2.16f, 0f);
		lastItem++;
		if (this.items != "")
		{
			this.items += ";" + this.lastItem;
		}
		else
		{
			this.items += "" + this.lastItem;
		}
		// Splits into nine fields, the first one empty. Setting field 0 yields, for example,
		// "17;0;0;0;0;0;0;0;0" for type 17.
		this.itemOne = ";0;0;0;0;0;0;0;0";
		string[] arrayItemIndex = this.itemOne.Split(";"[0]);
		arrayItemIndex[0] = "" + numItem;
		int first = 1;
		this.itemOne = "";

		foreach (string item in arrayItemIndex) 
		{
			if (first == 1) 
			{
				first = 0;
				this.itemOne += item;
			} 
			else 
			{
				this.itemOne += ";" + item;
			}
		}
		PlayerPrefs.SetString("" + lastItem, this.itemOne);
		PlayerPrefs.SetString("items", this.items);
		PlayerPrefs.SetInt("lastItem", this.lastItem);

		if (PlayerPrefs.GetString ("weapon") == "") 
		{
			PlayerPrefs.SetString ("weapon", "" + lastItem);
			this.weapon = "" + lastItem;
		}
		UpdateItemsView();
	}

	/// <summary>
	/// Rebuilds the inventory grid from items, laying the tiles out five per row.
	/// </summary>
	private void UpdateItemsView()
	{
		string[] numberItems = items.Split(";"[0]);
		float yPos = 0.001f;
		float xPos = 0.001f;

		GameObject itemsView = GameObject.Find("itemsView");

		// Destroy takes effect at the end of the frame, so old tiles are still children during the
		// loops below. New tiles are appended after them, so the final weapSelect match, which is
		// the one kept, is a new tile.
		foreach (Transform child in itemsView.transform) 
		{
			if (child.name != "empty") 
			{
				Destroy(child.gameObject);
			}
		}

		foreach (string str in numberItems) 
		{
			// Splitting "" yields one empty string, so an empty inventory produces no tiles.
			if (str != "")
			{
				// Field 0 is the weapon type and indexes WeaponCollector.Weapons. Field 1 is read
				// below, so every entry needs at least two fields.
				string[] itemParams = PlayerPrefs.GetString(str).Split(";"[0]);
				GameObject thisItem = Instantiate(
					this.itemPrefab,
					itemsView.transform.position + new Vector3(xPos, yPos, 0f),
					itemPrefab.transform.rotation);
				
				thisItem.transform.parent = itemsView.transform;

				foreach (Transform child in GameObject.Find("_WeaponCollector").GetComponent<WeaponCollector>().Weapons[int.Parse(itemParams[0])].transform) 
				{
					if (child.name == "weap2") 
					{
						thisItem.GetComponent<SpriteRenderer>().sprite = child.GetComponent<SpriteRenderer>().sprite;
					}
				}

				// Crafted items get an orange tint. Otherwise the thresholds below overwrite each
				// other: 15–20 blue, 21–24 magenta, 25 and above red. Type 22, for example, is
				// tinted blue, then magenta.
				if (itemParams[1] == "crafted") 
				{
					foreach (Transform child in thisItem.transform) 
					{
						child.GetComponent<SpriteRenderer>().color = new Color(1f, 0.5f, 0f, 0.3f);
					}
				} 
				else 
				{
					if (int.Parse(itemParams[0]) > 14) 
					{
						foreach (Transform child in thisItem.transform) 
						{
							child.GetComponent<SpriteRenderer>().color = new Color(0f, 0.5f, 1f, 0.3f);
						}
					}
					if (int.Parse(itemParams[0]) > 20) 
					{
						foreach (Transform child in thisItem.transform) 
						{
							child.GetComponent<SpriteRenderer>().color = new Color(1f, 0f, 1f, 0.3f);
						}
					}
					if (int.Parse(itemParams[0]) > 24) 
					{
						foreach (Transform child in thisItem.transform) 
						{
							child.GetComponent<SpriteRenderer>().color = new Color(1f, 0f, 0f, 0.3f);
						}
					}
				}
				// Naming the tile after its id lets clicks, equip and DeleteWeaponItem find it.
				thisItem.name = str;
				// Columns run from x 0.001 in steps of 1.5, so x 7.501 wraps after five tiles.
				// Rows run from y 0.001 down to -4.499; the fifth row would be -5.999, so it and
				// all later rows are parked at -999, leaving 20 tiles visible.
				xPos = xPos + 1.5f;
				if (xPos > 7) 
				{
					yPos = yPos - 1.5f;
					xPos = 0.001f;
					if (yPos < -5) 
					{
						yPos = -999f;
					}
				}
			}
		}

		foreach (Transform child2 in GameObject.Find("itemsView").transform) 
		{
			if (child2.name == weapon) 
			{
				weapSelect.transform.position = child2.position;
			}
		}
	}

	/// <summary>
	/// Steps the mode index with wrap-around, so 0 with -1 gives 2, training. It then moves the
	/// story carousel and picks the scene that b_play will load. The view offsets (story 0,
	/// training -100, survival -200) do not follow the index order.
	/// </summary>
	private void StoryModeType(int num) 
	{
		string sname = "";
		this.storyModeNum += num;
		if (this.storyModeNum > 2) 
		{
			this.storyModeNum = 0;
		}
		if (this.storyModeNum < 0) 
		{
			this.storyModeNum = 2;
		}

		if (this.storyModeNum == 0) 
		{
			GameObject.Find("storyView").transform.localPosition = new Vector3(0f, 0f, 0f);
			sname = "bb_story";
		}
		if (this.storyModeNum == 1) 
		{
			GameObject.Find("storyView").transform.localPosition = new Vector3(0f, -200f, 0f);
			sname = "bb_survival";
		}
		if (this.storyModeNum == 2) 
		{
			GameObject.Find("storyView").transform.localPosition = new Vector3(0f, -100f, 0f);
			sname = "bb_training";
		}

		if (sname == "bb_story") 
		{
			if (int.Parse(PlayerPrefs.GetString("StoryLevel")) < 18) 
			{
				this.sceneNameLoad = PlayerPrefs.GetString("StoryLevel");
			} 
			else 
			{
				this.sceneNameLoad = "" + UnityEngine.Random.Range(18, 25);
			}
		}

		if (sname == "bb_survival") 
		{
			// Produces names such as "4Survival" from a random 1–5.
			this.sceneNameLoad = "" + UnityEngine.Random.Range(1, 6) + "Survival";
		}
		if (sname == "bb_training") 
		{
			this.sceneNameLoad = "TrainingRoom";
		}
	}
}
