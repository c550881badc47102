/*
 * Plays the end-of-match screen in timed steps. After 1 second the title appears. After 4.1
 * seconds the resources panel moves into place and its background fades in, dark blue for victory
 * or dark red when defeat is set. Once the alpha passes 0.85, the contents show and
 * Constant.instance.openInsert(1) runs once. step keeps each stage from repeating.
 */
using UnityEngine;

public class victoryMainPrefab : MonoBehaviour
{
	public GameObject resurces;

	public GameObject resurcesBg;

	public GameObject resurcesContain;

	public GameObject textVictory;

	public bool defeat;

	private float timer;

	private float timer2;

	private int step;

	private void Start()
	{
		this.resurcesContain.active = false;
		// Parks the panel far away until step 2 moves it to its local origin.
		this.resurces.transform.position = new Vector3(999f, 999f, 999f);
		this.textVictory.active = false;
	}

	private void Update()
	{
		this.timer += Time.deltaTime;
		if (this.timer > 1f && this.step == 0)
		{
			this.step = 1;
			this.textVictory.active = true;
		}
		if (this.timer > 4.1f)
		{
			if (this.step == 1)
			{
				this.step = 2;
				this.resurces.transform.localPosition = Vector3.zero;
			}
			this.timer2 += Time.deltaTime;
			if (!this.defeat)
			{
				this.resurcesBg.GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0.08f, this.timer2);
			}
			else
			{
				this.resurcesBg.GetComponent<SpriteRenderer>().color = new Color(0.078f, 0f, 0.032f, this.timer2);
			}
		}
		if (this.timer2 > 0.85f && this.step == 2)
		{
			this.resurcesContain.active = true;
			this.step = 3;
			Constant.instance.openInsert(1);
		}
	}
}
