using UnityEngine;

public class onRedMarker : MonoBehaviour {
    private GameObject oldParent;
    // Start is called before the first frame update
    void Start() {
        // Remembers the original parent before reparenting, so the marker can follow that object's
        // lifetime.
        oldParent = transform.parent.transform.gameObject;
        transform.parent = transform.parent.transform.parent.transform;
    }

    // Update is called once per frame
    void Update() {
        // Once the remembered parent is destroyed, the marker removes itself too.
        if (!oldParent)
            Destroy(gameObject);
    }
}
