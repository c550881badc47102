using UnityEngine;

/// <summary>
/// On the "ADS" object: shows interstitials and rewarded videos through Constant and pays each
/// rewarded placement when its video has been watched.
/// </summary>
public class ads_go : MonoBehaviour {
	public bool rewardReady;

	// Use this for initialization
	void Start () {
		rewardReady=true;
	}

	void ShowInterstitial (string placement) {
		if(PlayerPrefs.GetInt("noads")!=1)
		{
			Constant.instance.openInsert(1);
		}
	}

	void ShowRewarded (string placement) {
		Constant.instance.videoRewarded.RemoveAllListeners();
		Constant.instance.videoRewarded.AddListener(delegate {
			Reward(placement);
		});
		Constant.instance.openVideo();
	}

	void Reward (string placement) {
		if(placement=="get_resources_playmode"||placement=="daily_reward")
		{
			// Paid twice more, so the player gets the tripled amount shown in green.
			GetResources res=FindObjectOfType<GetResources>();
			res.SetResource();
			res.SetResource();
			if(GameObject.Find("Menu"))
			{
				GameObject.Find("Menu").GetComponent<Menu>().SetGoldGem(0,0);
			}
		}
		if(placement=="get_scroll_playmode")
		{
			PlayerPrefs.SetInt("scrollUpgrade",PlayerPrefs.GetInt("scrollUpgrade")+1);
		}
		if(placement=="receive_revive")
		{
			GameObject.Find("HERO").GetComponent<Stats>().Revive();
			PlayerPrefs.SetInt("continue",1);
			Time.timeScale=1;
			Destroy(GameObject.Find("reviveHero"));
		}
		if(placement=="free_speen")
		{
			GameObject.Find("400.Ruletka").GetComponent<Spin>().DoSpin();
		}
	}
}
