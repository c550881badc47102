using UnityEngine;

/// <summary>
/// A shop entry, the parent of its "b_buyWeap" button: sells weapon weaponNum for price gold.
/// </summary>
public class itemShopWeapon : MonoBehaviour {
	public int weaponNum;
	public int price;

	public void BuyItem () {
		if(PlayerPrefs.GetInt("gold")>=price)
		{
			Menu menu=GameObject.Find("Menu").GetComponent<Menu>();
			menu.SetGoldGem(-price,0);
			menu.AddWeaponItem(weaponNum);
		}
	}
}
