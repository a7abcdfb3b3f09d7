/*
 * Shrinks the object uniformly on screens 450 pixels tall or less. For example, a 360-pixel screen
 * gives scale 0.8. Taller screens keep their scale.
 */
using UnityEngine;

public class ui_panelScaler : MonoBehaviour
{
	float min_scale_height=450;
	
	private void Awake ()
	{
		if (Screen.height > min_scale_height) {
			return;
		}
		
		float scaleF = Screen.height / min_scale_height;
		transform.localScale = new Vector3 (scaleF, scaleF, 1);
	}
	
	private void Update ()
	{
	}
}
