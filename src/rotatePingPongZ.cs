/*
 * Rocks the object about Z: timer ramps between 0 and maxTime and side flips at each end. Each
 * frame it turns speed times timer degrees per second, negative while ramping up and positive
 * while ramping down.
 */
using UnityEngine;

public class rotatePingPongZ : MonoBehaviour {
    public float maxTime;
    public float speed;
    private float timer;
    private float timer2;
    private int side;
    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        if (side == 1)
            timer -= Time.deltaTime;
        if (side == 0)
            timer += Time.deltaTime;
        if (timer > maxTime) {
            timer = maxTime;
            side = 1;
        }
        if (timer < 0) {
            timer = 0;
            side = 0;
        }
        if (side == 1)
            transform.Rotate(Vector3.forward * speed * Time.deltaTime * timer);
        if (side == 0)
            transform.Rotate(-Vector3.forward * speed * Time.deltaTime * timer);
    }
}
