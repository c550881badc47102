/*
 * Detaches from its owning bot and follows the hero's body each frame. While the bot is over 20
 * units away it looks at the bot; when the bot is closer it is parked far off at (50,50,50). Once
 * the bot is destroyed, it destroys itself.
 */
using System;
using UnityEngine;

public class arrowEnemy : MonoBehaviour
{
	private Transform parentBot;

	private Transform Hero;

	private void Start()
	{
		foreach (Transform transform in GameObject.Find("HERO").transform)
		{
			if (transform.name == "_BodyMain")
			{
				this.Hero = transform;
			}
		}
		this.parentBot = base.transform.parent;
		base.transform.parent = null;
	}

	private void Update()
	{
		if (this.Hero)
		{
			base.transform.position = this.Hero.position;
			if (this.parentBot == null)
			{
				UnityEngine.Object.Destroy(base.gameObject);
				return;
			}
			if (Vector3.Distance(base.transform.position, this.parentBot.position) > 20f)
			{
				base.transform.LookAt(this.parentBot);
				return;
			}
			base.transform.position = new Vector3(50f, 50f, 50f);
		}
	}
}
