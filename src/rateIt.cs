using UnityEngine;

public class rateIt : MonoBehaviour {
    // Start is called before the first frame update
    void Start() {
        // Disabled on its first frame.
        gameObject.SetActive(false);
    }

    void LateUpdate() {
    }
}
