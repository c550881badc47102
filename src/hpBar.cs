/*
 * Detaches the bar from its body so it keeps zero rotation and only copies the body's position
 * each frame. Start passes the bar to the fighter's SetHpBar, which sizes it against current
 * health, and colors the fill red when the body has a BOT component.
 */
using UnityEngine;

public class hpBar : MonoBehaviour
{
	public GameObject hpbar;

	private GameObject bodyMain;

	private void Start()
	{
		this.hpbar.transform.localScale = new Vector3(1f, 1f, 1f);
		this.bodyMain = base.transform.parent.gameObject;
		base.transform.parent = null;
		base.transform.eulerAngles = new Vector3(0f, 0f, 0f);
		this.bodyMain.transform.parent.SendMessage("SetHpBar", this.hpbar);
		if (this.bodyMain.GetComponent<BOT>())
		{
			foreach (Transform transform in this.hpbar.transform)
			{
				if (transform.name == "levelbar_shkala")
				{
					transform.gameObject.GetComponent<SpriteRenderer>().color = Color.red;
				}
			}
		}
	}

	private void Update()
	{
		base.transform.position = this.bodyMain.transform.position;
	}
}
