/*
 * Runs the weapon upgrade panel. The player clicks a rune to choose which stat delta to apply,
 * then clicks an upgrade button that spends runes and gold, or one upgrade scroll, to add that
 * delta to the weapon's semicolon-separated record in PlayerPrefs. SetUpgradePanel loads a weapon
 * and derives the rune cost from its field 2, and SetRunesCount redraws the have/need labels.
 * CheckUpdateButton enables the buttons by tagging them, since the click handler reacts only to
 * tagged colliders. Every purchase ends by rerunning all three so labels, cost and button states
 * match the new record.
 */
using System.Collections.Generic;
using UnityEngine;
public class weaponUpgradePanel : MonoBehaviour {
	/// <summary>
	/// itemName and runeReq are set only in SetUpgradePanel; until it runs, runeReq is 0 and
	/// itemName is null.
	/// </summary>
	private string itemName;
	private int runeReq;
	private string selectedRune;
	private GameObject runeSelectBg;
	private GameObject upgradeButtonPanel;
	private int curRuneCount;
	/// <summary>
	/// PlayerPrefs key holding the chosen rune's count; itemHash is the delta string that
	/// AddStatsToItem adds for that rune.
	/// </summary>
	private string curRunePrefName;
	private string itemHash;
	private bool canBuy;

	// Use this for initialization
	void Start () {
		runeSelectBg=GameObject.Find("runeSelectBg");
		upgradeButtonPanel=GameObject.Find("upgradeButtonPanel");
		canBuy=false;
		CheckUpdateButton();
	}

	/// <summary>
	/// Recomputes which upgrade buttons are clickable. Both are untagged first so that an earlier
	/// 'Button' tag cannot outlive a changed state. bb_upgrade is retagged only when the chosen
	/// rune count and gold both reach the cost; for example, runeReq 4 needs 4 runes and 4000 gold.
	/// </summary>
	void CheckUpdateButton(){
		GameObject.Find("bb_upgrade").tag="Untagged";
		GameObject.Find("bb_upgradeScroll").tag="Untagged";

		if(PlayerPrefs.GetInt(curRunePrefName)<runeReq || PlayerPrefs.GetInt("gold")<runeReq*1000)
		{
			// Either shortfall greys the button, and a gold shortfall also turns the cost text
			// red.
			if(PlayerPrefs.GetInt(curRunePrefName)<runeReq)
			{
				GameObject.Find("bb_upgrade").GetComponent<SpriteRenderer>().color=new Vector4(0.5f,0.5f,0.5f,1);
			}
			if(PlayerPrefs.GetInt("gold")<runeReq*1000)
			{
				GameObject.Find("bb_upgrade").GetComponent<SpriteRenderer>().color=new Vector4(0.5f,0.5f,0.5f,1);
				GameObject.Find("t_runeCost").GetComponent<TextMesh>().color=Color.red;
			}
		}
		else
		{
			GameObject.Find("bb_upgrade").GetComponent<SpriteRenderer>().color=Color.green;
			GameObject.Find("bb_upgrade").tag="Button";
			GameObject.Find("t_runeCost").GetComponent<TextMesh>().color=Color.white;
		}

		//Upgrade_scroll
		if(PlayerPrefs.GetInt("scrollUpgrade")>0)
		{
			// The scroll button needs only one scroll, regardless of the chosen rune or of gold.
			GameObject.Find("bb_upgradeScrollIco").GetComponent<SpriteRenderer>().color=new Vector4(1,0,0.73f,1);
			GameObject.Find("bb_upgradeScroll").tag="Button";
		}
		else
		{
			GameObject.Find("bb_upgradeScrollIco").GetComponent<SpriteRenderer>().color=new Vector4(0.5f,0.5f,0.5f,1);
		}

	}

	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			// A zero-length ray at the click point returns the 2D collider under the cursor.
			RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
			if(hit){
				if(hit.collider.tag=="Rune"){
					if(hit.collider.name=="b_close"){
						// Destroy takes effect at the end of the frame, so the rest of this branch
						// still runs for b_close.
						Destroy(gameObject);
					}
					//bg
					runeSelectBg.transform.position=hit.collider.transform.position;
					//save selected
					selectedRune=hit.collider.name;
					//button
					upgradeButtonPanel.transform.localPosition=Vector3.zero;
					//setPrefNames
					if(selectedRune=="rune_fire"){
						// Each rune name maps to a count key and a nine-field delta. Every delta
						// here adds 1 to field 2, which SetUpgradePanel turns into the next cost.
						curRunePrefName="fireRune";
						itemHash="0;0;1;0;0;0;0;0;0";
					}
					if(selectedRune=="rune_star"){
						curRunePrefName="starRune";
						itemHash="0;0;1;0;2;0;0;0;0";
					}
					if(selectedRune=="rune_lightning"){
						curRunePrefName="lightningRune";
						itemHash="0;0;1;0;0;15;0;0;0";
					}
					if(selectedRune=="rune_sun"){
						curRunePrefName="sunRune";
						itemHash="0;0;1;0;0;0;2;0;0";
					}
					if(selectedRune=="rune_water"){
						curRunePrefName="waterRune";
						itemHash="0;0;1;0;0;0;0;-5;1";
					}

					if(selectedRune=="scroll_upgrade"){
						curRunePrefName="scrollUpgrade";
						itemHash="0;0;1;5;1;0;0;0;0";
					}

					CheckUpdateButton();
				}
				if(hit.collider.tag=="Button"){
					// This branch makes no affordability check of its own and relies on the tag
					// that CheckUpdateButton sets.
					if(hit.collider.name=="bb_upgrade"){
						//app metrica - uprade
						Dictionary<string, object> eventUpgradeDone1 = new Dictionary<string, object>();
						eventUpgradeDone1.Add("upgrade_type_done", curRunePrefName);
						AppMetrica.Instance.ReportEvent("weapon_upgrade", eventUpgradeDone1);
						AppMetrica.Instance.SendEventsBuffer();

						GameObject.Find("s_upgradeWeapon").GetComponent<AudioSource>().Play();

						//gold -minus
						GameObject.Find("Menu").GetComponent<Menu>().SetGoldGem(-(runeReq*1000),0);
						//SaveRuneCount
						PlayerPrefs.SetInt(curRunePrefName,PlayerPrefs.GetInt(curRunePrefName)-runeReq);
						//Upgrade
						AddStatsToItem(itemHash);

						if(curRunePrefName=="fireRune"){
							// Fire upgrades also increment a separate per-weapon key, 'f' plus the
							// item name.
							PlayerPrefs.SetInt("f"+itemName,PlayerPrefs.GetInt("f"+itemName)+1);
						}

						//Update
						SetUpgradePanel(itemName);
						SetRunesCount();
						GameObject.Find("itemsCharacteristics").GetComponent<itemSelected>().SetSelected(itemName);
						// Runs after SetUpgradePanel so the button state uses the new cost. For
						// example, field 2 going from 3 to 4 raises runeReq from 6 to 8 and the
						// gold cost from 6000 to 8000.
						CheckUpdateButton();
					}

					//Upgrade_scroll
					if(hit.collider.name=="bb_upgradeScroll"){

						//app metrica - uprade
						Dictionary<string, object> eventUpgradeDone2 = new Dictionary<string, object>();
						// The scroll path spends one scroll and no gold. Its delta leaves field 2
						// unchanged, so the rune cost stays the same.
						eventUpgradeDone2.Add("upgrade_type_done", "scrollUpgrade");
						AppMetrica.Instance.ReportEvent("weapon_upgrade", eventUpgradeDone2);
						AppMetrica.Instance.SendEventsBuffer();

						GameObject.Find("s_upgradeWeapon").GetComponent<AudioSource>().Play();

						//SaveRuneCount
						PlayerPrefs.SetInt("scrollUpgrade",PlayerPrefs.GetInt("scrollUpgrade")-1);

						//Upgrade
						AddStatsToItem("0;0;0;5;1;0;0;0;0");

						//Update
						SetUpgradePanel(itemName);
						SetRunesCount();
						GameObject.Find("itemsCharacteristics").GetComponent<itemSelected>().SetSelected(itemName);
						CheckUpdateButton();

					}
				}
			}
		}
	}

	/// <summary>
	/// Loads weapon id into the panel. It copies the sprite of the Item-tagged object named id, or
	/// of this panel if none matches. The cost is field 2 raised to at least 1, then doubled, so 0
	/// gives 2 and 3 gives 6.
	/// </summary>
	void SetUpgradePanel(string id){

		GameObject curItem=gameObject;
		GameObject[] allItems;
		allItems=GameObject.FindGameObjectsWithTag("Item");
		foreach(GameObject obj in allItems)
		{
			if(obj.name==id){
				curItem=obj;
			}		
		}

		GameObject.Find("weaponIconUpgrade").GetComponent<SpriteRenderer>().sprite=curItem.GetComponent<SpriteRenderer>().sprite;
		itemName=id;

		// The record needs at least three fields and an integer in field 2, or the indexing or
		// int.Parse throws.
		string[] fields = PlayerPrefs.GetString(id).Split(';');
		int first=1;
		string record="";
		runeReq=int.Parse(fields[2]);
		if(runeReq<1)
			runeReq=1;
		runeReq*=2;
		// Rejoins the split fields with ';', writing back the same string that was read.
		foreach(string field in fields)
		{
			if(first==1)
			{
				first=0;
				record=record+field;
			}
			else
			{
				record=record+";"+field;
			}
		}

		PlayerPrefs.SetString(id,record);

		SetRunesCount();
	}

	/// <summary>
	/// Shows each rune count as have/need against runeReq, red when short and green otherwise; the
	/// scroll always needs 1.
	/// </summary>
	void SetRunesCount(){

		//fireRune
		GameObject.Find("t_fireRune").GetComponent<TextMesh>().text = PlayerPrefs.GetInt("fireRune")+"/"+runeReq;
		if(PlayerPrefs.GetInt("fireRune")<runeReq)
		{
			GameObject.Find("t_fireRune").GetComponent<TextMesh>().color = Color.red;
		}
		else
		{
			GameObject.Find("t_fireRune").GetComponent<TextMesh>().color = Color.green;	
		}

		//starRune
		GameObject.Find("t_starRune").GetComponent<TextMesh>().text = PlayerPrefs.GetInt("starRune")+"/"+runeReq;
		if(PlayerPrefs.GetInt("starRune")<runeReq)
		{
			GameObject.Find("t_starRune").GetComponent<TextMesh>().color = Color.red;
		}
		else
		{
			GameObject.Find("t_starRune").GetComponent<TextMesh>().color = Color.green;	
		}	

		//lightningRune
		GameObject.Find("t_lightningRune").GetComponent<TextMesh>().text = PlayerPrefs.GetInt("lightningRune")+"/"+runeReq;
		if(PlayerPrefs.GetInt("lightningRune")<runeReq)
		{
			GameObject.Find("t_lightningRune").GetComponent<TextMesh>().color = Color.red;
		}
		else
		{
			GameObject.Find("t_lightningRune").GetComponent<TextMesh>().color = Color.green;	
		}

		//sunRune
		GameObject.Find("t_sunRune").GetComponent<TextMesh>().text = PlayerPrefs.GetInt("sunRune")+"/"+runeReq;
		if(PlayerPrefs.GetInt("sunRune")<runeReq)
		{
			GameObject.Find("t_sunRune").GetComponent<TextMesh>().color = Color.red;
		}
		else
		{
			GameObject.Find("t_sunRune").GetComponent<TextMesh>().color = Color.green;	
		}

		//waterRune
		GameObject.Find("t_waterRune").GetComponent<TextMesh>().text = PlayerPrefs.GetInt("waterRune")+"/"+runeReq;
		if(PlayerPrefs.GetInt("waterRune")<runeReq)
		{
			GameObject.Find("t_waterRune").GetComponent<TextMesh>().color = Color.red;
		}
		else
		{
			GameObject.Find("t_waterRune").GetComponent<TextMesh>().color = Color.green;	
		}	

		//Upgrade_scroll
		GameObject.Find("t_scrollUpgrade").GetComponent<TextMesh>().text = PlayerPrefs.GetInt("scrollUpgrade")+"/1";
		if(PlayerPrefs.GetInt("scrollUpgrade")<1)
		{
			GameObject.Find("t_scrollUpgrade").GetComponent<TextMesh>().color = Color.red;
		}
		else
		{
			GameObject.Find("t_scrollUpgrade").GetComponent<TextMesh>().color = Color.green;	
		}

		//cost
		GameObject.Find("t_runeCost").GetComponent<TextMesh>().text=""+(runeReq*1000);
	}

	/// <summary>
	/// Adds a delta string field by field to the stored weapon string. Fields 0 and 1 are kept,
	/// field 2 is added as an integer and later fields as floats. The delta needs at least as many
	/// fields as the stored string, or indexing added throws. Example: "a;b;3;10;1.5" plus
	/// "0;0;1;5;1" gives "a;b;4;15;2.5".
	/// </summary>
	void AddStatsToItem(string fullItem){
		string[] stored = PlayerPrefs.GetString(itemName).Split(';');
		string[] added = fullItem.Split(';');

		string record="";
		int index=0;
		int addChar=1;
		foreach(string field in stored)
		{
			if(index==0)
			{
				record=record+field;
			}
			else
			{
				if(index>1)
				{
					if(index==2)
					{
						record=record+";"+(int.Parse(field)+int.Parse(added[index]));				
					}
					if(index>2)
					{
						record=record+";"+(float.Parse(field)+float.Parse(added[index]));						
					}
				}
				else
				{
					record=record+";"+field;
				}
			}
			index++;
		}
		// Logs the rebuilt record and the number of fields processed.
		print(record+"   i:"+index+"     addChar:"+addChar);
		PlayerPrefs.SetString(itemName,record);
	}

}
