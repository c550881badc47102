using UnityEngine;

public class unlockOnline : MonoBehaviour {
    public GameObject texts;
    // Start is called before the first frame update
    void Start() {
        // Throws if StoryLevel is missing or not an integer; from level 11 on the lock text is
        // removed.
        if (int.Parse(PlayerPrefs.GetString("StoryLevel")) > 10) {
            Destroy(texts);
        }
        else {
            GetComponent<SpriteRenderer>().color = new Color(0.4f, 0.4f, 0.4f);
            // Dropping the tag greys the button and leaves it without the tag it had as a button.
            tag = "Untagged";
        }
    }

    // Update is called once per frame
    void Update() {

    }
}
