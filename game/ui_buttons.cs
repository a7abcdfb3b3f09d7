/*
 * Tab-style button. A click moves a target object to to_pos, swaps this button's position with the
 * paired button, and moves the stats button and label to preset positions. When isShowNow is
 * false, the button stays off screen until the first app icon loads, then returns and
 * unsubscribes.
 */
using UnityEngine;

public class ui_buttons : MonoBehaviour {
	public GameObject move_object;
	Vector3 START_POS;
	public UIButton button;
	public UIButton stats;
	public Vector3 to_label;
	public Vector3 statsPos;
	public UILabel lable;
	public bool isShowNow=true;
	public Vector3 to_pos = new Vector3(5000f,0f,1f);
	
	void Start () {
		if (!isShowNow) {
			// The real position is saved before the button is moved to x = -10000, so
			// HandleiconIsLoad can restore it.
			START_POS = transform.localPosition;
			transform.localPosition = new Vector3(-10000f,0,0);
			ui_OurGameManager.iconIsLoad+=HandleiconIsLoad;
		}
	}
	
	void HandleiconIsLoad ()
	{
		transform.localPosition=START_POS;
		ui_OurGameManager.iconIsLoad-=HandleiconIsLoad;
	}
		
	void OnClick() {
		move_object.transform.localPosition = to_pos;
		// START_POS is reused here as a temporary holder for the swap.
		START_POS = transform.localPosition;
		transform.localPosition = button.transform.localPosition;
		button.transform.localPosition = START_POS;
		stats.transform.localPosition = statsPos;
		lable.transform.localPosition = to_label;		
	}
}
