/*
 * Spawns bots for survival mode. Update compares MainConfig.deathNum with last frame's value, and
 * any change flags a respawn; the first frame also spawns, since needResp starts true.
 * CheckHeroPos picks "resp2" when the hero's body is left of x = -27, else "resp1".
 */
using System;
using UnityEngine;

public class survivalRespawn : MonoBehaviour
{
	public GameObject botPrefab;

	private GameObject HERO;

	private GameObject resp;

	private int death;

	private int oldDeath;

	private bool needResp;

	private void Start()
	{
		this.needResp = true;
		this.HERO = GameObject.Find("HERO");
		foreach (Transform transform in this.HERO.transform)
		{
			if (transform.name == "_BodyMain")
			{
				this.HERO = transform.gameObject;
			}
		}
	}

	private void Update()
	{
		this.death = base.GetComponent<MainConfig>().deathNum;
		if (this.oldDeath != this.death)
		{
			this.needResp = true;
		}
		// If deathNum changes by two within one frame, only one bot spawns.
		if (this.death >= 0 && this.needResp)
		{
			this.CheckHeroPos();
			UnityEngine.Object.Instantiate<GameObject>(this.botPrefab, this.resp.transform.position, this.botPrefab.transform.rotation);
			this.needResp = false;
		}
		this.oldDeath = this.death;
	}

	private void CheckHeroPos()
	{
		if (this.HERO.transform.position.x < -27f)
		{
			this.resp = GameObject.Find("resp2");
			return;
		}
		this.resp = GameObject.Find("resp1");
	}
}
