/*
 * Music toggle icon: Start shows the off sprite when music is off, and Changing, called after
 * MusicManager.musicOn flips, applies the volume, swaps the sprite and saves p_Music as 1 or 0.
 */
using UnityEngine;

public class UI_CheckBox : MonoBehaviour {

	UISprite c_music;


	// Use this for initialization
	void Start () {
	
		c_music = transform.FindChild ("SlicedSprite").GetComponent<UISprite> ();

		if (!MusicManager.musicOn) {
			c_music.spriteName = "b_music_off";
		}

	}

	public void Changing(){

		if(MusicManager.musicOn){
			MusicManager.MusicVolumeSet (true);
			c_music.spriteName = "b_music_on";

			PlayerPrefs.SetInt("p_Music", 1);

		}else{
			MusicManager.MusicVolumeSet (false);
			c_music.spriteName = "b_music_off";

			PlayerPrefs.SetInt("p_Music", 0);
		}

	}
}
