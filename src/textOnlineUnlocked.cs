using UnityEngine;

public class textOnlineUnlocked : MonoBehaviour {
    private float timer;
    // Start is called before the first frame update
    void Start() {
        transform.localPosition = Vector3.zero;
    }

    // Update is called once per frame
    void Update() {
        timer += Time.deltaTime;
        // Stays put for 2.5 seconds, then slides downward at 1.5 units per second with no end.
        if (timer > 2.5f) {
            transform.Translate(Vector3.up * -Time.deltaTime * 1.5f);
        }
    }
}
