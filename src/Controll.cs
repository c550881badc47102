using UnityEngine;

/// <summary>
/// On each fighter's "_BodyMain": the weapon it holds, its stun and the fight start flag.
/// </summary>
public class Controll : MonoBehaviour {
	public GameObject weapon;
	public float stun;
	public bool startFight;

	// OnWeapon sends this at a pickup, after it has joined the weapon to this body.
	void SetWeapon (GameObject wp) {
		weapon=wp;
		weapon.tag="Weapon";
	}

	public void ReleaseWeapon () {
		if(weapon==null)
		{
			return;
		}
		weapon.GetComponent<DistanceJoint2D>().enabled=false;
		weapon.GetComponent<DistanceJoint2D>().connectedBody=null;
		// lastPlayer stays set, so the weapon still counts as this fighter's for two seconds.
		weapon.GetComponent<WeaponMain>().player=null;
		// OnWeapon.Start tags it "WeaponFree" again, so it can be picked up.
		weapon.AddComponent<OnWeapon>();
		weapon=null;
	}

	public void StartFight () {
		startFight=true;
	}

	/// <summary>
	/// The "head" part beside "_BodyMain" shows head[n] of the SkinCollector.
	/// </summary>
	public void SetSkin (int n) {
		foreach(Transform child in transform.parent)
		{
			if(child.name=="head")
			{
				child.GetComponent<SpriteRenderer>().sprite=GameObject.Find("_SkinCollector").GetComponent<SkinCollector>().head[n];
			}
		}
	}
}
