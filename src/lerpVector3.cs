/*
 * Eases this object's scale toward the main bar's scale by about 3*deltaTime of the gap per frame,
 * so it trails behind changes.
 */
using UnityEngine;

public class lerpVector3 : MonoBehaviour
{
	public GameObject mainHpBar;

	private void Start()
	{
	}

	private void Update()
	{
		base.transform.localScale = Vector3.Lerp(base.transform.localScale, this.mainHpBar.transform.localScale, Time.deltaTime * 3f);
	}
}
