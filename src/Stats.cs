/*
 * Holds a fighter's health, damage intake, regeneration and death handling. Start finds the
 * "_BodyMain" child as curPlayer and the hero from MainConfig. SetHpBar has to run before hits or
 * heals, because the bar scale and the healing cap both depend on coefHp and maxHp, which it sets.
 * DoDamage subtracts health, rolls a revive, may offer the story-mode rescue, calls StartDeath at
 * zero, then applies stun and camera shake. Update heals by regenHp every five seconds through
 * RestoreHp.
 */
using System;
using UnityEngine;

public class Stats : MonoBehaviour
{
	public float maxHp;

	public float hp;

	public float stunResist;

	public float chanceRevive;

	public float regenHp;

	private GameObject playerHero;

	private GameObject curPlayer;

	private GameObject hpBar;

	private float coefHp;

	private float timerRegen;

	private int reviveOffered;

	private int sendMetr;

	/// <summary>
	/// Whatever hp holds at call time becomes the cap.
	/// </summary>
	public void SetMaxHp()
	{
		this.maxHp = this.hp;
	}

	private void Start()
	{
		foreach (Transform transform in base.transform)
		{
			if (transform.name == "_BodyMain")
			{
				this.curPlayer = transform.gameObject;
			}
		}
		this.playerHero = GameObject.Find("_MainConfig").GetComponent<MainConfig>().players[0];
	}

	private void Update()
	{
		this.timerRegen += Time.deltaTime;
		// The timer resets to zero rather than subtracting 5, so the overshoot past five seconds
		// is dropped.
		if (this.timerRegen > 5f)
		{
			this.RestoreHp(this.regenHp);
			this.timerRegen = 0f;
		}
	}

	/// <summary>
	/// Heals by rest, clamped to maxHp; when already full it only resets hp to maxHp. Amounts above
	/// 4 spawn a floating "+N" label 3.5 units above the body, truncated to int, so 7.9 shows "+7".
	/// </summary>
	public void RestoreHp(float rest)
	{
		if (this.hp < this.maxHp)
		{
			if (rest > 4f)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(GameObject.Find("restoreHp"), this.curPlayer.transform.position + new Vector3(0f, 3.5f, 0f), base.transform.rotation);
				gameObject.GetComponent<TextMesh>().text = "+" + (int)rest;
				gameObject.GetComponent<dmgTextEffect>().enabled = true;
			}
			this.hp += rest;
			if (this.hp > this.maxHp)
			{
				this.hp = this.maxHp;
			}
			if (this.hpBar)
			{
				// Bar width is hp times coefHp, which is 1/hp at setup, so full health gives scale
				// 1 and half health gives 0.5.
				this.hpBar.transform.localScale = new Vector3(this.hp * this.coefHp, 1f, 1f);
			}
		}
		else
		{
			this.hp = this.maxHp;
		}
	}

	public void Revive()
	{
		this.hp = this.maxHp;
		UnityEngine.Object.Instantiate<GameObject>(GameObject.Find("effectRevive"), this.curPlayer.transform.position, base.transform.rotation).SendMessage("DoScript", this.curPlayer);
	}

	public void DoDamage(float d, float stunCoef)
	{
		this.hp -= d;
		base.GetComponent<AudioSource>().pitch = UnityEngine.Random.Range(0.79f, 1.15f);
		base.GetComponent<AudioSource>().Play();
		if (this.hp <= 0f)
		{
			this.hp = 0f;
			bool dies = true;
			// chanceRevive is a percentage: Random.Range(0,100) yields 0..99, so a value of 25
			// revives on 25 of 100 outcomes and 100 or more always revives.
			if (UnityEngine.Random.Range(0, 100) < this.chanceRevive)
			{
				this.Revive();
				dies = false;
			}
			// The story-mode rescue is offered at most once per fighter, because reviveOffered stays 1
			// afterwards.
			if (base.name == "HERO" && GameObject.Find("_MainConfig").GetComponent<MainConfig>().StoryMode && dies && this.reviveOffered == 0)
			{
				this.reviveOffered = 1;
				// The rescue fires only while the second player's health is below
				// StoryLevel*2.7+15; for level 10 that threshold is 42. int.Parse throws if the
				// stored string is not an integer.
				if (GameObject.Find("_MainConfig").GetComponent<MainConfig>().players[1].transform.parent.GetComponent<Stats>().hp < int.Parse(PlayerPrefs.GetString("StoryLevel")) * 2.7f + 15f)
				{
					dies = false;
					GameObject.Find("reviveHero").SendMessage("DoScript");
				}
			}
			if (dies)
			{
				if (base.name != "HERO")
				{
					this.StartDeath();
				}
				else
				{
					// sendMetr makes Defeat get reported once even if more hits arrive before the
					// object is gone.
					if (this.sendMetr == 0)
					{
						this.sendMetr = 1;
						GameObject.Find("_MainConfig").GetComponent<MainConfig>().Defeat();
					}
					this.StartDeath();
				}
			}
		}
		if (this.curPlayer)
		{
			// Stun is a tenth of the damage, capped at 2, then scaled by stunCoef; 30 damage with
			// stunCoef 1.5 gives min(3,2)*1.5 = 3. stunResist is floored at -0.8 so the multiplier
			// (stunResist+1) stays at least 0.2.
			float stun = d / 10f;
			if (stun > 2f)
			{
				stun = 2f;
			}
			stun *= stunCoef;
			if (this.stunResist < -0.8f)
			{
				this.stunResist = -0.8f;
			}
			this.curPlayer.GetComponent<Controll>().stun = stun * (this.stunResist + 1f);
			if (this.curPlayer == this.playerHero)
			{
				Camera.main.GetComponent<CameraShake>().ShakeCamera(d * 0.05f);
			}
		}
		if (this.hpBar)
		{
			this.hpBar.transform.localScale = new Vector3(this.hp * this.coefHp, 1f, 1f);
		}
	}

	public void AddVelocity(Vector2 velo)
	{
		this.curPlayer.GetComponent<Rigidbody2D>().AddForce(velo * 0.5f, ForceMode2D.Impulse);
		if (this.curPlayer.GetComponent<Controll>().weapon)
		{
			this.curPlayer.GetComponent<Controll>().weapon.GetComponent<Rigidbody2D>().AddForce(velo * 0.4f, ForceMode2D.Impulse);
		}
	}

	public void SetHpBar(GameObject hb)
	{
		if (this.hpBar == null)
		{
			this.hpBar = hb;
		}
		// coefHp comes from hp at this moment, so this must be called at full health; hp of zero
		// gives an infinite coefficient.
		this.coefHp = 1f / this.hp;
		this.SetMaxHp();
	}

	public void SetHpMax()
	{
		this.coefHp = 1f / this.hp;
		this.SetMaxHp();
	}

	public void DisarmCharacter()
	{
		this.curPlayer.GetComponent<Controll>().ReleaseWeapon();
	}

	private void StartDeath()
	{
		if (base.name != "HERO")
		{
			GameObject.Find("_MainConfig").GetComponent<MainConfig>().deathNum++;
		}
		// Destroys the object two levels above the bar fill, taking the whole bar with it.
		UnityEngine.Object.Destroy(this.hpBar.transform.parent.transform.parent.gameObject);
		// Limbs other than the body lose their joints and fix component so they fall loose, and
		// are removed after 15 seconds. The body drops its weapon and is destroyed at once, and
		// then this component removes itself so no more damage or regeneration runs.
		foreach (Transform transform in base.transform)
		{
			if (transform.name != "_BodyMain")
			{
				UnityEngine.Object.Destroy(transform.gameObject, 15f);
				UnityEngine.Object.Destroy(transform.GetComponent<bodyPointFix>());
				UnityEngine.Object.Destroy(transform.GetComponent<HingeJoint2D>());
			}
			else
			{
				transform.GetComponent<Controll>().ReleaseWeapon();
				UnityEngine.Object.Destroy(transform.gameObject);
			}
		}
		UnityEngine.Object.Destroy(this);
	}
}
