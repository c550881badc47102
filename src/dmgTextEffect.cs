/*
 * Animates a floating label. It starts at 80% of its scale, grows at 1.5 units per second to 110%,
 * and shrinks back to the original. It then fades its alpha from 1 and destroys itself below 0.1.
 * step holds the phase: 0 while growing, 1 after that.
 */
using System;
using UnityEngine;

public class dmgTextEffect : MonoBehaviour
{
	private float timer;

	private float timer2 = 1f;

	private float speed;

	private float start_x;

	private int step;

	private void Start()
	{
		this.start_x = base.transform.localScale.x;
		base.transform.localScale = new Vector3(base.transform.localScale.x * 0.8f, base.transform.localScale.y * 0.8f, base.transform.localScale.z * 0.8f);
		this.speed = 1.5f;
	}

	private void Update()
	{
		float x = base.transform.localScale.x;
		this.timer += Time.deltaTime;
		if (this.step == 0)
		{
			// All three axes use x, so the label stays uniformly scaled.
			base.transform.localScale = new Vector3(x + Time.deltaTime * this.speed, x + Time.deltaTime * this.speed, x + Time.deltaTime * this.speed);
			if (base.transform.localScale.x > this.start_x * 1.1f)
			{
				base.transform.localScale = new Vector3(this.start_x * 1.1f, this.start_x * 1.1f, this.start_x * 1.1f);
				this.step = 1;
				return;
			}
		}
		else
		{
			base.transform.localScale = new Vector3(x - Time.deltaTime * this.speed, x - Time.deltaTime * this.speed, x - Time.deltaTime * this.speed);
			// Once shrinking passes start_x, every later frame lands here with the scale pinned,
			// so the fade takes about 0.9 seconds.
			if (base.transform.localScale.x < this.start_x)
			{
				base.transform.localScale = new Vector3(this.start_x, this.start_x, this.start_x);
				this.timer2 -= Time.deltaTime;
				base.GetComponent<TextMesh>().color = new Color(base.GetComponent<TextMesh>().color.r, base.GetComponent<TextMesh>().color.g, base.GetComponent<TextMesh>().color.b, this.timer2);
				if (this.timer2 < 0.1f)
				{
					UnityEngine.Object.Destroy(base.gameObject);
				}
			}
		}
	}
}
