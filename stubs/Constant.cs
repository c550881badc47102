// Stand-in for the ad service that the scripts reach through Constant.instance. It has no ads: an
// interstitial only logs, and a rewarded video counts as watched to its end at once.
using UnityEngine;
using UnityEngine.Events;

public class Constant
{
	public static Constant instance = new Constant();

	public UnityEvent videoRewarded = new UnityEvent();

	public void openInsert(int place)
	{
		Debug.Log("Constant interstitial " + place);
	}

	public void setScene(int scene)
	{
		Debug.Log("Constant scene " + scene);
	}

	public void openVideo()
	{
		Debug.Log("Constant rewarded video");
		videoRewarded.Invoke();
	}
}
