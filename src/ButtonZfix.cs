/*
 * Pulses the x and y scale endlessly between the starting x scale and that value times scale, at
 * speed units per second, with z held at 1. Zero inspector values default to 0.3 and 1.2.
 */
using UnityEngine;

public class ButtonZfix : MonoBehaviour {

	float sc;
	float startSc;
	int step;
	public float scale;
	public float speed;
	// Use this for initialization
	void Start () {
		sc=transform.localScale.x;
		startSc=sc;
		if(speed==0)
		{
			speed=0.3f;
		}
		if(scale==0)
		{
			scale=1.2f;
		}
		step=1;
	}
	
	// Update is called once per frame
	void Update () {
		if(step==0)
		{
			sc+=Time.deltaTime*speed;
			transform.localScale=new Vector3(sc,sc,1);
			if(sc>startSc*(scale))
			{
				step=1;
			}
		}
		else
		{
			sc-=Time.deltaTime*speed;
			transform.localScale=new Vector3(sc,sc,1);
			if(sc<startSc)
			{
				step=0;
			}
		}
	}
}
