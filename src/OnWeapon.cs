/*
 * Lets a loose weapon be picked up. A weapon whose DistanceJoint2D starts disabled is tagged free;
 * on touching a Hero collider, it attaches to that hero's _BodyMain if the body holds no weapon. A
 * weapon whose joint starts enabled is just tagged, and the component is removed.
 */
using UnityEngine;

public class OnWeapon : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(GetComponent<DistanceJoint2D>().enabled==false)
		{
			transform.tag="WeaponFree";
		}
		else
		{
			transform.tag="Weapon";
			Destroy(this);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnCollisionEnter2D(Collision2D collision){
		if(collision.collider.tag=="Hero" && !GetComponent<WeaponMain>().lastPlayer){
			//On weapon
			foreach (Transform child in collision.transform.parent){
				if(child.name=="_BodyMain"){
					if(child.GetComponent<Controll>().weapon==null){
						transform.position=child.transform.position;
						child.SendMessage("SetWeapon",gameObject);
						GetComponent<DistanceJoint2D>().connectedBody=child.GetComponent<Rigidbody2D>();
						GetComponent<DistanceJoint2D>().enabled=true;
						GetComponent<WeaponMain>().SetPlayer(child.gameObject);
						// Removing the component stops any further pickup attempts by this weapon.
						Destroy(this);
					}
				}
			}
		}

	}
}
