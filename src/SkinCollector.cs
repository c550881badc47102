/*
 * Holds the head sprites that Controll.SetSkin picks by index.
 */
using UnityEngine;

public class SkinCollector : MonoBehaviour {
	public Sprite[] head;
}
