using UnityEngine;

/// <summary>
/// Added by weaponRespawn to the equipped weapon: adds the item's stored upgrades to it. The record
/// fields are as weaponUpgradePanel writes them: 3 attack, 4 crit, 5 stun percent, 6 disarm,
/// 7 mass percent, 8 drag; the fire upgrades are counted under "f" plus the item id.
/// </summary>
public class AdditionalStats : MonoBehaviour {

	// Use this for initialization
	void Start () {
		string id=PlayerPrefs.GetString("weapon");
		string[] arr=PlayerPrefs.GetString(id).Split(';');
		WeaponMain wm=GetComponent<WeaponMain>();
		wm.damage+=float.Parse(arr[3]);
		wm.chanceCrit+=float.Parse(arr[4]);
		wm.stunCoeficient+=float.Parse(arr[5])/100;
		wm.chanceDisarm+=float.Parse(arr[6]);
		GetComponent<Rigidbody2D>().mass*=1+float.Parse(arr[7])/100;
		GetComponent<Rigidbody2D>().drag+=float.Parse(arr[8]);
		wm.fireDamage+=5*PlayerPrefs.GetInt("f"+id);
	}
}
