using UnityEngine;

/// <summary>
/// On a "b_achi" button: pays gem gems once, when the PlayerPrefs int prefName has reached goal.
/// </summary>
public class buttonAchivements : MonoBehaviour {
	public string prefName;
	public int goal;
	public int gem;

	public void GetAchiv () {
		string paid="achi_"+prefName+goal;
		if(PlayerPrefs.GetInt(prefName)>=goal && PlayerPrefs.GetInt(paid)==0)
		{
			PlayerPrefs.SetInt(paid,1);
			GameObject.Find("Menu").GetComponent<Menu>().SetGoldGem(0,gem);
		}
	}
}
