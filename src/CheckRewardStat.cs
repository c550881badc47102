using UnityEngine;
using UnityEngine.UI;
public class CheckRewardStat : MonoBehaviour {
        // Use this for initialization
        void Start () {
        // Parked far above until the ADS object's ads_go reports rewardReady. It is never hidden
        // again here.
        transform.localPosition=Vector3.up*9999;
        }
	
	// Update is called once per frame
	void Update () {
        if(GameObject.Find("ADS").GetComponent<ads_go>().rewardReady)
        {
            transform.localPosition=Vector3.zero;
        }
    }
}
