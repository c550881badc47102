/*
 * The object hides itself on Start. CreateWeapon restores normal time and spawns a weapon 4.5
 * units right of the hero, with a "weaponHere" marker, then destroys the object. weaponNum is
 * private and starts at 0, so the first entry in Weapons is used.
 */
using System;
using UnityEngine;

public class rewardWeaponInGame : MonoBehaviour
{
	public GameObject weapon_icon;

	private int weaponNum;

	public void CreateWeapon()
	{
		Time.timeScale = 1f;
		GameObject weapon = UnityEngine.Object.Instantiate<GameObject>(GameObject.Find("_WeaponCollector").GetComponent<WeaponCollector>().Weapons[this.weaponNum], GameObject.Find("HERO").transform.position + new Vector3(4.5f, 0f, 0f), base.transform.rotation);
		UnityEngine.Object.Instantiate<GameObject>(GameObject.Find("weaponHere"), weapon.transform.position, weapon.transform.rotation);
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void Start()
	{
		base.gameObject.SetActive(false);
	}

	private void Update()
	{
	}
}
