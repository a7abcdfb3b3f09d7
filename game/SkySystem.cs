/*
 * Spawns a sky sprite child every next_time seconds: Start moves this object to z -20 and loads
 * the prefab, Update compares Time.time with the last spawn, and CreateSky places the copy at
 * local x 700 at a random height.
 */
using UnityEngine;

public class SkySystem : MonoBehaviour {


	public float next_time  = 20f;
	private	GameObject sky_obj;
	private float last_time;
	
	private	string[] skynames = new string[]{
		"sky_1",
		"sky_2",
		"sky_3",
		"sky_4",
		"sky_5"
	};


	void Start () {
		this.transform.localPosition = new Vector3(0, 0, -20);
		 sky_obj = (GameObject)Resources.Load("Preff/sky_obj", typeof(GameObject));	
		
		

	}

	void Update () {
		if((Time.time -last_time)>next_time){
			last_time = Time.time;
			CreateSky();
			

	
		}
	}

	void CreateSky(){
		GameObject o = (GameObject)Instantiate (sky_obj,  this.transform.position, this.transform.rotation);
		o.transform.parent = this.transform;
		o.GetComponent<UISprite>().MakePixelPerfect();
		o.transform.localPosition = new Vector3(700, Random.Range(-230, 330),0);
		// Random.Range with integers excludes 5, so indexes 0 to 4 cover all five names.
		o.GetComponent<UISprite>().spriteName = skynames[Random.Range(0,5)];
		o.transform.localScale *= 2;
		o.GetComponent<UISprite>().depth = 3100;


	}
}
