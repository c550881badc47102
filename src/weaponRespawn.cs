/*
 * Spawns the player's saved weapon: the "weapon" key holds the name of another key, whose value is
 * a semicolon-separated list with the WeaponCollector.Weapons index as its first field.
 */
using UnityEngine;

public class weaponRespawn : MonoBehaviour {
    private GameObject weaponCollector;
    private string weapon;
    // Start is called before the first frame update
    void Start() {
        weaponCollector = GameObject.Find("_WeaponCollector");
        weapon = PlayerPrefs.GetString("weapon");
        weapon = PlayerPrefs.GetString(weapon);
        SetWeapon();
    }

    private void SetWeapon() {
        string[] arr = weapon.Split(";"[0]);
        GameObject wp = Instantiate(weaponCollector.GetComponent<WeaponCollector>().Weapons[int.Parse(arr[0])], transform.position, transform.rotation);
        wp.AddComponent<AdditionalStats>();
        // Removes only this component, so the weapon is spawned once.
        Destroy(this);
    }
}
