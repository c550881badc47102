using UnityEngine;

/// <summary>
/// On "itemsCharacteristics": shows the selected weapon's name and its stored upgrades, one line
/// each. An empty id clears the text.
/// </summary>
public class itemSelected : MonoBehaviour {

	public void SetSelected (string id) {
		if(id=="")
		{
			GetComponent<TextMesh>().text="";
			return;
		}
		string[] p=PlayerPrefs.GetString(id).Split(';');
		GameObject weap=GameObject.Find("_WeaponCollector").GetComponent<WeaponCollector>().Weapons[int.Parse(p[0])];
		GetComponent<TextMesh>().text=weap.GetComponent<WeaponMain>().weaponName
			+"\nLEVEL "+p[2]
			+"\nATTACK +"+p[3]
			+"\nCRIT +"+p[4]
			+"\nSTUN +"+p[5]
			+"\nDISARM +"+p[6]
			+"\nMASS "+p[7]
			+"\nDRAG +"+p[8]
			+"\nFIRE +"+PlayerPrefs.GetInt("f"+id);
	}
}
