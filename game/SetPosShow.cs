/*
 * Fits a UIPanel laid out for 1024×768 to the current screen. It divides the clip range, and the
 * listed panels' positions and scales, by the design-to-screen ratio. It can also pin itself to
 * the origin.
 */
using UnityEngine;

public class SetPosShow : MonoBehaviour {
	public Transform[] s_panel;
	Vector4 becap_clip;
	public bool isZero;

	void Start () {
		// On a 2048×1536 screen both ratios are 0.5, so every adjusted value doubles.
		float _y= (768f/Screen.height);
		float _x= (1024f/Screen.width);
		GetComponent<UIPanel>().clipRange = new Vector4(GetComponent<UIPanel>().clipRange.x/_x, GetComponent<UIPanel>().clipRange.y/_y, GetComponent<UIPanel>().clipRange.z/_x, GetComponent<UIPanel>().clipRange.w/_y);
		for(int i=0;i<s_panel.Length;i++){
			s_panel[i].localPosition=new Vector3(s_panel[i].localPosition.x/_x, s_panel[i].localPosition.y/_y, s_panel[i].localPosition.z);
			s_panel[i].localScale=new Vector3(s_panel[i].localScale.x/_x, s_panel[i].localScale.y/_y, s_panel[i].localScale.z);
		}
	}
	
	void Update () {
		if(isZero){
			// The position is reset only when x has drifted from zero.
			if(transform.localPosition.x!=0){
				transform.localPosition=Vector3.zero;
			}
		}
	}
}
