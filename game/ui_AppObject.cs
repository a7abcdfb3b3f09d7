/*
 * One grid cell that shows an app. Init sets the label and starts downloading the icon of the
 * app's first platform entry. A successful load notifies ui_OurGameManager. A click opens that
 * entry's URL unless the press was a swipe.
 */
using UnityEngine;
using System.Collections;
using OurGamesAPI;

public class ui_AppObject : MonoBehaviour
{
	private UILabel obj_label;
	private UISprite obj_sprite;
	private mdl_App app;
	private UITexture ture;
	private void Awake ()
	{
		// The prefab must have children named lb_01, Background and img. Init relies on these
		// references, so it must run after Awake.
		obj_label = transform.FindChild ("lb_01").GetComponent<UILabel> ();
		obj_sprite = transform.FindChild ("Background").GetComponent<UISprite> ();
		ture = transform.FindChild ("img").GetComponent<UITexture> ();
	}
	
	public void Init (mdl_App a)
	{
		app = a;
		obj_label.text = app.Name;
		StartCoroutine (LoadImage ());
	}

	IEnumerator LoadImage ()
	{
		// Only the first platform entry is used, so the app needs at least one.
		WWW imga = new WWW (app.platformInfo[0].img);
		yield return imga;
		if (imga.error == null) {
			ture.material.mainTexture = imga.texture;
			ui_OurGameManager.IconLoad ();		
		} else {			
			Debug.Log (imga.error);
		}
		imga.Dispose ();
	}
	
	private void OnClick() {
		// ui_movement sets moved on release when the pointer has shifted, which separates swipes
		// from taps.
		if (!ui_movement.moved) {
			Application.OpenURL (app.platformInfo[0].url);
		}
	}
}
