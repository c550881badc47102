using UnityEngine;

public class tutorialOne : MonoBehaviour {
    public GameObject nextObject;
    public GameObject destObject;
    public GameObject[] items;
    public float posX;
    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        int end = 1;
        // Finishes only when every item is at or left of posX; an empty items array finishes on
        // the first frame.
        foreach (GameObject item in items) {
            if (item.transform.position.x > posX) {
                end = 0;
            }
        }
        if (end == 1) {
            nextObject.active = true;
            Destroy(gameObject);
            // destObject must be assigned, as must nextObject above, or this throws.
            Destroy(destObject.gameObject);
        }
    }
}
