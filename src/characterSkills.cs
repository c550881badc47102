using UnityEngine;

/// <summary>
/// The character screen "100.Character": each level-up adds one point to a random skill. The points
/// are kept as "s0".."s3", for maxHp, regenHp, stunResist and chanceRevive.
/// </summary>
public class characterSkills : MonoBehaviour {

	void RandomSkill () {
		PlayerPrefs.SetInt("charLevel",PlayerPrefs.GetInt("charLevel")+1);
		string skill="s"+Random.Range(0,4);
		PlayerPrefs.SetInt(skill,PlayerPrefs.GetInt(skill)+1);
	}

	void UpdateSkillsInfo () {
		GetComponent<TextMesh>().text="LEVEL "+PlayerPrefs.GetInt("charLevel")
			+"\nHP "+PlayerPrefs.GetInt("s0")
			+"\nREGEN "+PlayerPrefs.GetInt("s1")
			+"\nSTUN RESIST "+PlayerPrefs.GetInt("s2")
			+"\nREVIVE "+PlayerPrefs.GetInt("s3");
	}
}
