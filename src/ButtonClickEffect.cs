/*
 * Plays a one-shot pop when the object appears. Start shrinks it to 80% of its scale. Update grows
 * it to 110% of the starting x scale, shrinks it back to that scale, then removes this component.
 */
using UnityEngine;

public class ButtonClickEffect : MonoBehaviour {
	float timer;
	float speed;
	float start_x;
	int step;
	// Use this for initialization
	void Start () {
		start_x=transform.localScale.x;
		transform.localScale=new Vector3(transform.localScale.x*0.8f,transform.localScale.y*0.8f,transform.localScale.z*0.8f);
		speed=1.5f;
	}
	
	// Update is called once per frame
	void Update () {
		float sc=transform.localScale.x;
		timer+=Time.deltaTime;
		if(step==0)
		{
			transform.localScale=new Vector3(sc+Time.deltaTime*speed,sc+Time.deltaTime*speed,sc+Time.deltaTime*speed);
			// With a start scale of 1 and speed 1.5, growing from 0.8 to 1.1 takes 0.2 s.
			if(transform.localScale.x>start_x*1.1f)
			{
				transform.localScale=new Vector3(start_x*1.1f,start_x*1.1f,start_x*1.1f);
				step=1;
			}
		}
		else
		{
			transform.localScale=new Vector3(sc-Time.deltaTime*speed,sc-Time.deltaTime*speed,sc-Time.deltaTime*speed);
			if(transform.localScale.x<start_x)
			{
				transform.localScale=new Vector3(start_x,start_x,start_x);
				Destroy(this);
			}
		}
	}
}
