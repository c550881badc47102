/*
 * Spins the object around its Z axis at 300 degrees per second.
 */
using UnityEngine;

public class rotateZ : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		base.transform.Rotate(Vector3.forward * Time.deltaTime * 300f);
	}
}
