/*
 * Handles the DoScript message by pinning this panel to the camera, freezing game time with
 * timeScale 0 and removing the pause button.
 */
using System;
using UnityEngine;

public class rewardRevive : MonoBehaviour
{
	private void DoScript()
	{
		base.transform.parent = Camera.main.transform;
		base.transform.localPosition = Vector3.zero;
		Time.timeScale = 0f;
		UnityEngine.Object.Destroy(GameObject.Find("ButtonPause"));
	}

	private void Update()
	{
	}
}
