using UnityEngine;

public class BUI_Game_Point : MonoBehaviour {

	//LABELS
	private UISprite ls;
	private UISprite rs;
	private UILabel ltext;
	private UILabel rtext;
	//******

	void OnEnable(){
		// Subscribes while enabled and unsubscribes in OnDisable, so a disabled bar never receives
		// MapManager updates.
		MapManager.ReupdatePountWorkUI+= UpdateUI;
	}

	void OnDisable(){
		MapManager.ReupdatePountWorkUI-= UpdateUI;
	}

	// Use this for initialization
	void Start () {
		ls = transform.FindChild ("lp_l").GetComponent<UISprite> ();
		rs = transform.FindChild ("lp_r").GetComponent<UISprite> ();
		ltext = transform.FindChild ("text_l").GetComponent<UILabel> ();
		rtext = transform.FindChild ("text_r").GetComponent<UILabel> ();
	}

	void UpdateUI(){
		int l = MapManager.GetSoldCount (CB_Managers.MEnum.SIDE_TYPE.ST_UA);
		int r = MapManager.GetSoldCount (CB_Managers.MEnum.SIDE_TYPE.ST_RU);

		int m = l + r;

		// Each side's percentage of all units; with 30 and 10 units the left gets 75 and the right
		// 25. When both counts are zero, each side gets half.
		float dl = m == 0 ? 50 : (float)l*100 / m;
		float dr = m == 0 ? 50 : (float)r*100 / m;

		// The percentage becomes sprite width: 75 percent gives 7.28 * 75 = 546, so the two bars
		// together always span 728 units.
		float sl = 7.28f * dl;
		float sr = 7.28f * dr;
		ls.transform.localScale = new Vector3 (sl, 32f, 1f);
		rs.transform.localScale = new Vector3 (sr, 32f, 1f);
	
		ltext.text = "" + l;
		rtext.text = "" + r;
	}

}
