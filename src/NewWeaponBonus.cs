using UnityEngine;

/// <summary>
/// On the level's "Dialog": when MainConfig.Victory activates it, it saves a new weapon item (in
/// Menu.AddWeaponItem's format) and shows the chest "ChestOpenInGame" at the camera.
/// </summary>
public class NewWeaponBonus : MonoBehaviour {
	public GameObject endLevelPref;

	// Use this for initialization
	void Start () {
		int lastItem=PlayerPrefs.GetInt("lastItem")+1;
		string items=PlayerPrefs.GetString("items");
		if(items!="")
		{
			items+=";";
		}
		PlayerPrefs.SetString("items",items+lastItem);
		PlayerPrefs.SetString(""+lastItem,Random.Range(10,25)+";0;0;0;0;0;0;0;0");
		PlayerPrefs.SetInt("lastItem",lastItem);
		PlayerPrefs.SetInt("HaveNewWeap",1);
		GameObject chest=GameObject.Find("ChestOpenInGame");
		Instantiate(chest,Camera.main.transform.position,chest.transform.rotation);
	}
}
