/*
 * Trigger that follows positionObject and, when a Hero-tagged collider enters it, removes itself
 * and activates nextObject, chaining one step to the next.
 */
using UnityEngine;

public class triggerAction : MonoBehaviour {
    public GameObject nextObject;
    public bool falseActive;
    public GameObject positionObject;
    // Start is called before the first frame update
    void Start() {
        if (falseActive)
            gameObject.active = false;
    }

    void Update() {
        if (positionObject != null)
            transform.position = positionObject.transform.position;
    }
    void OnTriggerEnter2D(Collider2D col) {
        if (col.gameObject.tag == "Hero") {
            // Destroy takes effect at the end of the frame, so deactivating on the next line hides
            // the object at once.
            Destroy(gameObject);
            gameObject.active = false;
            if (nextObject) {
                nextObject.active = true;
            }
        }
    }
}
