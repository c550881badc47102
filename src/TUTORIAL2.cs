/*
 * A component with a single public int inspector field, step.
 */
using UnityEngine;

public class TUTORIAL2 : MonoBehaviour {
	public int step;
}
