using UnityEngine;

/// <summary>
/// The wheel on "400.Ruletka": each sector pays amounts[i] of the PlayerPrefs int prizes[i].
/// </summary>
public class Spin : MonoBehaviour {
	public string[] prizes;
	public int[] amounts;

	public void DoSpin () {
		int i=Random.Range(0,prizes.Length);
		PlayerPrefs.SetInt(prizes[i],PlayerPrefs.GetInt(prizes[i])+amounts[i]);
		transform.eulerAngles=new Vector3(0,0,i*360f/prizes.Length);
		GameObject.Find("Menu").GetComponent<Menu>().SetGoldGem(0,0);
	}
}
