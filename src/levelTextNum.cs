/*
 * In story mode, pins itself to the camera and writes the StoryLevel string from PlayerPrefs, as
 * stored, into all three text meshes after a fixed prefix. In any other mode it destroys itself.
 */
using System;
using UnityEngine;

public class levelTextNum : MonoBehaviour
{
	public GameObject texts;

	public GameObject texts1;

	public GameObject texts2;

	private void Start()
	{
		if (GameObject.Find("_MainConfig").GetComponent<MainConfig>().StoryMode)
		{
			base.transform.parent = Camera.main.transform;
			base.transform.localPosition = Vector3.zero;
			this.texts.GetComponent<TextMesh>().text = "关卡 " + PlayerPrefs.GetString("StoryLevel");
			this.texts1.GetComponent<TextMesh>().text = "关卡 " + PlayerPrefs.GetString("StoryLevel");
			this.texts2.GetComponent<TextMesh>().text = "关卡 " + PlayerPrefs.GetString("StoryLevel");
			return;
		}
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void Update()
	{
	}
}
