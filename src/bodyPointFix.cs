using UnityEngine;

public class bodyPointFix : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// Holds the part upright until Stats removes this script at death.
		transform.eulerAngles=Vector3.zero;
	}
}
