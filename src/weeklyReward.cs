/*
 * Shows a ten-day login reward panel at most once per day of the month. Start compares today with
 * the stored day and destroys the panel if they match. Otherwise it advances a 1–10 counter and
 * colors the day planes. Clicking b_getRewards grants a chest on days 5 and 10, or a daily reward
 * on other days, then closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class weeklyReward : MonoBehaviour {
	public GameObject dailyReward;
	public GameObject ChestOpen;
	int day;

	// Use this for initialization
	void Start () {
		day=PlayerPrefs.GetInt("dayNum2");
		int cur_day=DateTime.Now.Day;
		int weekDay=PlayerPrefs.GetInt("weekDay4");
		// Only the day of the month is stored, so the 5th of one month matches the 5th of the
		// next.
		if(cur_day==weekDay)
		{
			//yet to come
			Destroy(gameObject);
		}
		else
		{
			//load
			transform.position=Vector3.zero;

			PlayerPrefs.SetInt("weekDay4",cur_day);
			//add day counter
			if(day>=10)
			{
				day=1;
				PlayerPrefs.SetInt("dayNum2",day);
			}
			else
			{
				if(day==0)
				{
					day=1;
				}
				else
				{
					day++;
				}
				PlayerPrefs.SetInt("dayNum2",day);
			}

			//color planes
			ColorPlaneDay();
		}
	}

	void ColorPlaneDay(){
		if(day>1)
		{
			// For day 4, d1–d3 turn yellow, then d4 turns green and the selector moves onto it.
			GameObject.Find("d1").GetComponent<SpriteRenderer>().color=new Vector4(1,1,0,1);
		}
		if(day>2)
		{
			GameObject.Find("d2").GetComponent<SpriteRenderer>().color=new Vector4(1,1,0,1);
		}	
		if(day>3)
		{
			GameObject.Find("d3").GetComponent<SpriteRenderer>().color=new Vector4(1,1,0,1);
		}
		if(day>4)
		{
			GameObject.Find("d4").GetComponent<SpriteRenderer>().color=new Vector4(1,1,0,1);
		}
		if(day>5)
		{
			GameObject.Find("d5").GetComponent<SpriteRenderer>().color=new Vector4(1,1,0,1);
		}
		if(day>6)
		{
			GameObject.Find("d6").GetComponent<SpriteRenderer>().color=new Vector4(1,1,0,1);
		}
		if(day>7)
		{
			GameObject.Find("d7").GetComponent<SpriteRenderer>().color=new Vector4(1,1,0,1);
		}
		if(day>8)
		{
			GameObject.Find("d8").GetComponent<SpriteRenderer>().color=new Vector4(1,1,0,1);
		}
		if(day>9)
		{
			GameObject.Find("d9").GetComponent<SpriteRenderer>().color=new Vector4(1,1,0,1);
		}
		GameObject.Find("d"+day).GetComponent<SpriteRenderer>().color=new Vector4(0,1,0,1);
		GameObject.Find("daySelecter").transform.position=GameObject.Find("d"+day).transform.position;
	}

	void GetRewards(){

		if(day==5||day==10)
		{
			//chest
			GameObject chest=Instantiate(ChestOpen,Camera.main.transform.position,ChestOpen.transform.rotation);
			// Encodes the day into the chest type as -105 or -110.
			chest.GetComponent<ChestAnimOpen>().chestType=-100-day;
		}
		else
		{
			GameObject curReward=Instantiate(dailyReward,transform.position,transform.rotation);
			curReward.GetComponent<GetResources>().DailyReward();
		}
	}

	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
			if(hit){
				if(hit.collider.tag=="Button"){
					if(hit.collider.name=="b_getRewards"){
						GetRewards();
						Destroy(gameObject);
					}
				}
			}
		}
	}
}
