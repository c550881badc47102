using UnityEngine;

/// <summary>
/// On a "b_shopItem" button: sells amount of the PlayerPrefs int prefName for price gems.
/// </summary>
public class shopItem : MonoBehaviour {
	public int price;
	public string prefName;
	public int amount;

	void ButtonPress () {
		if(PlayerPrefs.GetInt("gem")<price)
		{
			return;
		}
		Menu menu=GameObject.Find("Menu").GetComponent<Menu>();
		menu.SetGoldGem(0,-price);
		if(prefName=="gold")
		{
			menu.SetGoldGem(amount,0);
		}
		else if(prefName=="gem")
		{
			menu.SetGoldGem(0,amount);
		}
		else
		{
			PlayerPrefs.SetInt(prefName,PlayerPrefs.GetInt(prefName)+amount);
		}
	}
}
