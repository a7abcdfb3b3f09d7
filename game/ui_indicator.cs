/*
 * A single page dot. After InitIndicator sets its page index and subscribes, each screen change
 * colors the dot lightUp when the page matches and lightDown otherwise.
 */
using UnityEngine;

public class ui_indicator : MonoBehaviour
{
	private int id;
	public Color lightDown=new Color32 (255, 109, 191, 255);
	public Color lightUp=new Color32 (30, 180, 242, 255);
	private UISprite obj_indicator;
	
	private void Awake ()
	{
		obj_indicator = transform.FindChild ("Indicator").GetComponent<UISprite> ();
	}
	
	public void InitIndicator (int i)
	{
		id = i;
		// The subscription happens here, not in Awake, so only indicators created by
		// ui_OurGameManager react.
		ui_OurGameManager.screenIsChanged += HandlescreenIsChanged;
	}
	
	void HandlescreenIsChanged (int obj)
	{
		if (id == obj) {
			obj_indicator.color=lightUp;
		} else {
			obj_indicator.color=lightDown;
		}
	}
	
}
