using UnityEngine;
using UnityEngine.UI;

public class weaponUifiller : MonoBehaviour {
    public GameObject prefab;
    public int numberToCreate;
    // Start is called before the first frame update
    void Start() {
        // Spawns numberToCreate children, each with a random colour; the prefab needs an Image
        // component.
        for (int i = 0; i < numberToCreate; i++) {
            GameObject t = Instantiate(prefab, transform);
            t.GetComponent<Image>().color = Random.ColorHSV();
        }
    }

    // Update is called once per frame
    void Update() {

    }
}
