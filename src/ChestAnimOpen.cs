using UnityEngine;

/// <summary>
/// The weekly reward's chest: chestType -105 (day 5) or -110 (day 10) gives a new weapon.
/// </summary>
public class ChestAnimOpen : MonoBehaviour {
	public int chestType;

	// Use this for initialization
	void Start () {
		Menu menu=GameObject.Find("Menu").GetComponent<Menu>();
		if(chestType==-105)
		{
			menu.AddWeaponItem(Random.Range(10,25));
		}
		if(chestType==-110)
		{
			menu.AddWeaponItem(Random.Range(15,25));
		}
	}
}
