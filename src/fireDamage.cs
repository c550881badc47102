using UnityEngine;

/// <summary>
/// Burns the fighter it is added to for the 10 seconds of the flame effect: each second it deals
/// dmg / 10, then it removes itself so a later hit can set the fighter alight again.
/// </summary>
public class fireDamage : MonoBehaviour {
	public float dmg;
	float timer;
	int seconds;

	// Update is called once per frame
	void Update () {
		if(!GetComponent<Stats>())
		{
			Destroy(this);
			return;
		}
		timer+=Time.deltaTime;
		if(timer>=1f)
		{
			timer-=1f;
			seconds++;
			GetComponent<Stats>().DoDamage(dmg/10,0);
			if(seconds>=10)
			{
				Destroy(this);
			}
		}
	}
}
