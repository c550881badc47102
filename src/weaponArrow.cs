using UnityEngine;

public class weaponArrow : MonoBehaviour {
    public GameObject weapon;
    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        transform.position = weapon.transform.position;
        // An enabled DistanceJoint2D means the weapon is being held, which moves the TUTORIAL2
        // step on to 7.
        if (weapon.GetComponent<DistanceJoint2D>().enabled) {
            Camera.main.GetComponent<TUTORIAL2>().step = 7;
            Destroy(gameObject);
        }
    }
}
