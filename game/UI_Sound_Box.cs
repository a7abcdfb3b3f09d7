using UnityEngine;

public class UI_Sound_Box : MonoBehaviour {

	UISprite c_sound;

	void Start () {
		c_sound = transform.FindChild ("SlicedSprite").GetComponent<UISprite> ();
	}

	/// <summary>
	/// Reads soundOn after the caller has toggled it, then applies the sound volume and sprite.
	/// </summary>
	public void Changing(){

		MusicManager.SoundVolumeSet (MusicManager.soundOn);
		if(MusicManager.soundOn){
			c_sound.spriteName = "b_sound_on";
		}else{
			c_sound.spriteName = "b_sound_off";
		}
	}
}
