/*
 * Drives a physical weapon that damages fighters on collision. Start caches named children and
 * scene objects. Update runs the timers, draws a line to the holder, shows the free-weapon marker
 * after two unheld seconds, and spawns elemental effects once. OnCollisionEnter2D turns impact
 * speed into damage, rolls crits and skips the holder's own body. DoDamage then calls Stats for
 * damage, knockback, disarm and life steal. lastPlayer outlives player, so a thrown weapon still
 * credits its last holder.
 */
using System;
using UnityEngine;

public class WeaponMain : MonoBehaviour
{
	public string weaponName;

	public float damage;

	public float chanceDisarm;

	public float chanceCrit;

	public float critDamage;

	public float stunCoeficient;

	public float lifeSteal;

	public float backDamage;

	public float fireDamage;

	[HideInInspector]
	public GameObject player;

	[HideInInspector]
	public GameObject lastPlayer;

	private GameObject hitEffect;

	private GameObject playerHero;

	private GameObject freeWeapon;

	private GameObject dmgText;

	/// <summary>
	/// -15 sits below the -10 window checked in Update, so nothing is stopped before the first
	/// collision.
	/// </summary>
	private float timerHitEffect = -15f;

	private float timerDamage;

	private float timerLastPlayer;

	private float timerEffectApply;

	private void Start()
	{
		this.timerEffectApply = 1f;
		// The crit multiplier is stored as a bonus over 1.5, so a configured 0.5 becomes 2.0;
		// Start runs once per instance, so this is added once.
		this.critDamage += 1.5f;
		GameObject smokeSource = base.gameObject;
		// Smoke takes the texture of "weap2" only if that child comes before "Smoke" in child
		// order, otherwise this object's own sprite.
		foreach (Transform transform in base.transform)
		{
			if (transform.name == "freeWeapon")
			{
				this.freeWeapon = transform.gameObject;
			}
			if (transform.name == "effectHitWeapon")
			{
				this.hitEffect = transform.gameObject;
			}
			if (transform.name == "weap2")
			{
				smokeSource = transform.gameObject;
			}
			if (transform.name == "Smoke")
			{
				transform.GetComponent<ParticleSystemRenderer>().material.mainTexture = smokeSource.GetComponent<SpriteRenderer>().sprite.texture;
			}
		}
		// Detaches the hit effect so it stays behind until a collision reattaches it.
		this.StopEffect();
		this.dmgText = GameObject.Find("dmgText");
		this.playerHero = GameObject.Find("_MainConfig").GetComponent<MainConfig>().players[0];
	}

	private void StartEffect()
	{
		if (this.hitEffect)
		{
			// Toggling active off and on restarts the effect at its new spot one unit below the
			// weapon.
			this.hitEffect.active = false;
			this.hitEffect.transform.parent = base.transform;
			this.hitEffect.transform.localPosition = -Vector3.up;
			this.hitEffect.active = true;
		}
	}

	private void StopEffect()
	{
		if (this.hitEffect)
		{
			this.hitEffect.transform.parent = null;
		}
	}

	public void SetPlayer(GameObject pl)
	{
		this.player = pl;
		this.lastPlayer = pl;
	}

	private void Update()
	{
		this.timerHitEffect -= Time.deltaTime;
		this.timerDamage -= Time.deltaTime;
		this.timerEffectApply -= Time.deltaTime;
		// timerEffectApply starts at 1, so the effects appear about a second after Start; -500
		// puts it outside the window so they spawn once. Fire needs fireDamage above 0, electric
		// needs stunCoeficient above 1.5, sun needs chanceDisarm above 15.
		if (this.timerEffectApply < 0f && this.timerEffectApply > -100f)
		{
			this.timerEffectApply = -500f;
			if (this.fireDamage > 0f)
			{
				GameObject fireEffect = UnityEngine.Object.Instantiate<GameObject>(GameObject.Find("fireWeapon"), base.transform.position, base.transform.rotation);
				fireEffect.transform.parent = base.transform;
				fireEffect.transform.localPosition = Vector3.up * -1f;
			}
			if (this.stunCoeficient > 1.5f)
			{
				GameObject electricEffect = UnityEngine.Object.Instantiate<GameObject>(GameObject.Find("electicWeapon"), base.transform.position, base.transform.rotation);
				electricEffect.transform.parent = base.transform;
				electricEffect.transform.localPosition = Vector3.up * -1f;
			}
			if (this.chanceDisarm > 15f)
			{
				GameObject sunEffect = UnityEngine.Object.Instantiate<GameObject>(GameObject.Find("sunWeapon"), base.transform.position, base.transform.rotation);
				sunEffect.transform.parent = base.transform;
				sunEffect.transform.localPosition = Vector3.up * -1f;
			}
		}
		// Collisions set timerHitEffect to 0.1 or 0.5; when it drops below zero the effect is
		// detached once and the timer is parked at -11, outside the window.
		if (this.timerHitEffect < 0f && this.timerHitEffect > -10f)
		{
			this.StopEffect();
			this.timerHitEffect = -11f;
		}
		if (this.player)
		{
			this.freeWeapon.active = false;
			base.GetComponent<LineRenderer>().enabled = true;
			base.GetComponent<LineRenderer>().SetPosition(0, base.transform.position);
			base.GetComponent<LineRenderer>().SetPosition(1, this.player.transform.position);
		}
		else
		{
			base.GetComponent<LineRenderer>().enabled = false;
		}
		// While unheld, lastPlayer is kept for two seconds so hits are still credited; then it is
		// cleared and the free marker shown. Any frame with a holder refills the two seconds.
		if (!this.player && this.lastPlayer)
		{
			this.timerLastPlayer -= Time.deltaTime;
			if (this.timerLastPlayer < 0f)
			{
				this.lastPlayer = null;
				this.freeWeapon.active = true;
				return;
			}
		}
		else
		{
			this.timerLastPlayer = 2f;
		}
	}

	private void OnCollisionEnter2D(Collision2D collision)
	{
		this.StartEffect();
		this.timerHitEffect = 0.1f;
		if (this.timerDamage < 0f)
		{
			// Damage scales with speed: at speed 20 and damage 10 a hit deals 20/10*10*0.7 = 14
			// before a crit.
			float dmg = Vector3.Distance(Vector3.zero, base.GetComponent<Rigidbody2D>().velocity) / 10f * this.damage * 0.7f;
			base.GetComponent<AudioSource>().volume = 1f;
			if (collision.transform.tag == "Hero" || collision.transform.tag == "ForHit")
			{
				if (this.lastPlayer)
				{
					// Parts that share a parent with the holder's body are the holder's own, so
					// they take no damage.
					if (collision.transform.parent != this.lastPlayer.transform.parent)
					{
						base.GetComponent<AudioSource>().pitch = UnityEngine.Random.Range(0.79f, 1.15f);
						base.GetComponent<AudioSource>().Play();
						GameObject dmgPopup = UnityEngine.Object.Instantiate<GameObject>(this.dmgText, base.transform.position, this.dmgText.transform.rotation);
						dmgPopup.GetComponent<dmgTextEffect>().enabled = true;
						// chanceCrit is a percentage over the 0..99 roll; a crit multiplies
						// damage, turns the popup red with "!" and enlarges it by 20%.
						if (UnityEngine.Random.Range(0, 100) < this.chanceCrit)
						{
							dmg *= this.critDamage;
							dmgPopup.GetComponent<TextMesh>().color = Color.red;
							dmgPopup.GetComponent<TextMesh>().text = "!";
							dmgPopup.transform.localScale *= 1.2f;
						}
						GameObject target = collision.transform.parent.gameObject;
						if (target != null)
						{
							this.DoDamage(dmg, target);
						}
						// Fire is added only when the target has no fireDamage component yet, so
						// repeated hits do not stack burns; the flame visual is destroyed after
						// ten seconds.
						if (this.fireDamage > 0f && !collision.transform.parent.gameObject.GetComponent<fireDamage>())
						{
							collision.transform.parent.gameObject.AddComponent<fireDamage>().dmg = this.fireDamage;
							GameObject flame = UnityEngine.Object.Instantiate<GameObject>(GameObject.Find("flameEffect"), collision.transform.position, GameObject.Find("flameEffect").transform.rotation);
							flame.transform.parent = collision.transform;
							flame.transform.localPosition = Vector3.zero;
							UnityEngine.Object.Destroy(flame, 10f);
						}
						// Appends the truncated damage, after the "!" on a crit.
						dmgPopup.GetComponent<TextMesh>().text += (int)dmg;
						this.timerHitEffect = 0.5f;
					}
					else
					{
						this.timerHitEffect = -15f;
						this.StopEffect();
					}
				}
			}
			else if (collision.transform.tag == "Weapon")
			{
				base.GetComponent<AudioSource>().pitch = UnityEngine.Random.Range(0.79f, 1.15f);
				base.GetComponent<AudioSource>().Play();
			}
			// Damage checks are at least half a second apart; collisions in between only restart
			// the hit effect.
			this.timerDamage = 0.5f;
		}
	}

	private void DoDamage(float dd, GameObject pp)
	{
		if (pp.GetComponent<Stats>())
		{
			// Damage comes first, then knockback from the weapon's velocity, then the disarm roll,
			// which also uses a 0..99 percentage.
			pp.GetComponent<Stats>().DoDamage(dd, this.stunCoeficient);
			pp.GetComponent<Stats>().AddVelocity(base.GetComponent<Rigidbody2D>().velocity);
			if (UnityEngine.Random.Range(0, 100) < this.chanceDisarm)
			{
				pp.GetComponent<Stats>().DisarmCharacter();
			}
			// Life steal heals the last holder by lifeSteal percent of the damage; 20 on a 14 hit
			// restores 2.8, which RestoreHp shows no label for because it is not above 4.
			this.lastPlayer.transform.parent.GetComponent<Stats>().RestoreHp(dd * (this.lifeSteal / 100f));
			if (this.playerHero == this.lastPlayer)
			{
				Camera.main.GetComponent<CameraShake>().ShakeCamera(dd * 0.05f);
			}
		}
	}
}
