/*
 * Builds the app showcase. Start downloads the catalog from a fixed URL and parses it for Android,
 * the platform set in Awake. It then creates one AppObj prefab per app under the grid, counts the
 * six-item screens needed and adds one page indicator per screen. Static events let cells report
 * loaded icons and let the swipe handler announce page changes.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using OurGamesAPI;

public class ui_OurGameManager : MonoBehaviour
{
	private static string requestUrl="http://games.example/GetApps2.php";
	private UISprite obj_indicator;
	private GameObject indicator;
	private GameObject Panel;
	private List<mdl_App> apps = new List<mdl_App> ();
	public static int screenQuantity = 1;
	private GameObject item_obj;
	public static UIGrid grid;
	public static Platforms curent_platform;
	
	private event Action parseIsDone;
	public static event Action iconIsLoad;
	public static event Action<int> screenIsChanged;

	void Awake ()
	{	
		curent_platform=Platforms.p_Android;
		Debug.Log(curent_platform);
		grid = transform.FindChild ("GridView").FindChild ("Grid").GetComponent<UIGrid> ();
		item_obj = (GameObject)Resources.Load ("Preff/AppObj", typeof(GameObject));
		indicator = (GameObject)Resources.Load ("Preff/ScreenIndicator", typeof(GameObject));
		Panel = transform.FindChild ("GridView").gameObject;
		// The private event has only this subscriber, so a successful parse always leads into
		// GenerateGrid.
		parseIsDone += Handle_parseIsDone;
	}
	
	void Start ()
	{
		StartCoroutine (GetOurApp ());
	}
	
	IEnumerator GetOurApp ()
	{
		WWW www=new WWW(requestUrl);
		yield return www;
		if(www.error==null)
		{
			// A body that is not XML makes Parse throw, which ends this coroutine without building
			// a grid.
			apps=ParserAppGame.Parse(www.text, curent_platform);
			if(parseIsDone!=null){
				parseIsDone();
			}
		}
		else
		{
			Debug.Log(www.error);
		}
	}

	void Handle_parseIsDone ()
	{
		GenerateGrid();
	}
	
	void GenerateGrid ()
	{
		foreach (mdl_App a in apps) {
			// Every cell is reparented under the grid with a reset position and scale, and UIGrid
			// lays the cells out.
			GameObject appobj = (GameObject)GameObject.Instantiate (item_obj);
			appobj.transform.parent = grid.transform;
			appobj.transform.localPosition = new Vector3 (0, 0, 0);
			appobj.transform.localScale = new Vector3 (1, 1, 1);
			appobj.GetComponent<ui_AppObject> ().Init (a);
		}
		
		// This takes the ceiling of Count/6 with a minimum of one. For 13 apps, 2.17 > 2 gives 3
		// screens. For 12 apps it gives 2. For 0 apps the second branch gives 1.
		if ((apps.Count / 6f) > apps.Count / 6) {
			screenQuantity = apps.Count / 6 + 1;
		} else if ((apps.Count / 6f) < 1) {
			screenQuantity = 1;
		} else {
			screenQuantity = apps.Count / 6;
		}
		
		// The grid is repositioned now and again after the next fixed update through RefrashGrid.
		StartCoroutine (RefrashGrid ());
		grid.repositionNow = true;		
		GenerateIndicators ();	
	}
	
	IEnumerator RefrashGrid ()
	{
		yield return new WaitForFixedUpdate ();
		grid.repositionNow = true;			
	}
	
	void GenerateIndicators ()
	{
		for (int i = 0; i < screenQuantity; i++) {
			GameObject ind = (GameObject)Instantiate (indicator);
			ind.transform.parent = transform;
			// Indicators are spaced 30 units apart. UpdateScrollIndicator(0) then lights the first
			// one and dims the rest.
			ind.transform.localPosition = new Vector3 (30 * i, 0, 0);
			ind.transform.localScale = new Vector3 (1, 1, 1);
			ind.GetComponent<ui_indicator> ().InitIndicator (i);
		}
		UpdateScrollIndicator (0);
	}
	
	/// <summary>
	/// Also called by ui_movement whenever a swipe changes the page.
	/// </summary>
	public static void UpdateScrollIndicator (int page)
	{
		if (screenIsChanged != null) {
			screenIsChanged (page);
		}
	}

	/// <summary>
	/// Each cell calls this after its icon downloads, so the event can fire once per app.
	/// </summary>
	public static void IconLoad(){
		if (iconIsLoad != null) {
			iconIsLoad();
		}
	}
	
}
