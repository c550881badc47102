/*
 * A component with one public int, Difficult, added to each bot's body.
 */
using UnityEngine;

public class BOT : MonoBehaviour {
	public int Difficult;
}
