using UnityEngine;

/// <summary>
/// On "_WeaponCollector": the weapon prefabs by index, as the item records store them.
/// </summary>
public class WeaponCollector : MonoBehaviour {
	public GameObject[] Weapons;
}
