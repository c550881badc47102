using UnityEngine;

/// <summary>
/// On the main camera: a hit moves it off its rest position by random offsets that die away within
/// about a second.
/// </summary>
public class CameraShake : MonoBehaviour {
	float amount;
	float timer;
	Vector3 restPos;

	public void ShakeCamera (float am) {
		if(timer<=0)
		{
			restPos=transform.localPosition;
		}
		amount=am;
		timer=1f;
	}

	// Update is called once per frame
	void Update () {
		if(timer>0)
		{
			timer-=Time.deltaTime;
			if(timer>0)
			{
				transform.localPosition=restPos+new Vector3(Random.Range(-1f,1f),Random.Range(-1f,1f),0)*amount*timer;
			}
			else
			{
				transform.localPosition=restPos;
			}
		}
	}
}
