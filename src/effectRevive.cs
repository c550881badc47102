using UnityEngine;

public class effectRevive : MonoBehaviour {

	// Stats.Revive sends this with the revived fighter's "_BodyMain".
	void DoScript (GameObject body) {
		transform.parent=body.transform;
		transform.localPosition=Vector3.zero;
		Destroy(gameObject,2f);
	}
}
