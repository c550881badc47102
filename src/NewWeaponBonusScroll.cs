using UnityEngine;

/// <summary>
/// On the level's "Dialog": when MainConfig.Victory activates it, it shows the scroll chest
/// "ChestOpenScrollInGame" at the camera.
/// </summary>
public class NewWeaponBonusScroll : MonoBehaviour {
	public GameObject endLevelPref;

	// Use this for initialization
	void Start () {
		GameObject chest=GameObject.Find("ChestOpenScrollInGame");
		Instantiate(chest,Camera.main.transform.position,chest.transform.rotation);
	}
}
