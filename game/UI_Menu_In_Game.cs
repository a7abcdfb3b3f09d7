/*
 * Side menu that slides in and out during play, with restart, menu, music and sound buttons. Start
 * parks it at its closed position and wires every button to one handler. The open button toggles
 * the static isOpen flag, which UI_Center_Menu also sets, dims a shadow whose collider turns on
 * while open, and starts a coroutine that slides the menu.
 */
using UnityEngine;
using System.Collections;
using DRADELOR.Events;
using System.Collections.Generic;

public class UI_Menu_In_Game : MonoBehaviour {


	//PUBLIC ATRIBUTE
	public Transform menu_obj;
	public Transform shadow_obj;

	//PRIVATE ATRIBUTE
	private Vector3 close_p;
	private Vector3 open_p;

	private BasicControl b_Open;
	private BasicControl b_Restart;
	private BasicControl b_Menu;
	private BasicControl b_Music;
	private BasicControl b_Sound;

	private GameObject MusicBut;
	private GameObject SoundBut;



	/// <summary>
	/// Static, so it keeps its value across scene loads; Start resets it to false.
	/// </summary>
	public static bool isOpen = false;

	// Use this for initialization
	void Start () {
		shadow_obj.transform.localScale = new Vector3 (3000, 2000 , 1);
		isOpen = false;
		close_p = new Vector3 (541, 0, 0); 	// DPI 800/600
		open_p = new Vector3 (420, 0, 0);	// DPI 800/600

		menu_obj.transform.localPosition = close_p;

		// GameObject.Find searches the whole scene by name, apart from the menu children found
		// below.
		MusicBut = GameObject.Find ("b_Musik");
		SoundBut = GameObject.Find ("b_Sound");

		b_Open = menu_obj.FindChild ("b_Open_Menu").GetComponent<BasicControl>();
		b_Open.addEventListener (DRADELOR_Event.BUTTON_CLICK, ButtonClickHandler);

		b_Restart = menu_obj.FindChild ("b_Restart").GetComponent<BasicControl>();
		b_Restart.addEventListener (DRADELOR_Event.BUTTON_CLICK, ButtonClickHandler);

		b_Menu = menu_obj.FindChild ("b_Menu").GetComponent<BasicControl>();
		b_Menu.addEventListener (DRADELOR_Event.BUTTON_CLICK, ButtonClickHandler);

		b_Music = menu_obj.FindChild ("b_Musik").GetComponent<BasicControl>();
		b_Music.addEventListener (DRADELOR_Event.BUTTON_CLICK, ButtonClickHandler);

		b_Sound = menu_obj.FindChild ("b_Sound").GetComponent<BasicControl>();
		b_Sound.addEventListener (DRADELOR_Event.BUTTON_CLICK, ButtonClickHandler);

		StartCoroutine (Close ());

	}

	void ButtonClickHandler(object target, System.EventArgs args){

		if(target == b_Open){ // Button Open/Close

			if(!isOpen){
				isOpen = true;
				shadow_obj.GetComponent<UISprite>().color = new Color(0,0,0,0.7f);
				shadow_obj.collider.enabled = true;

				StartCoroutine(Open());
			}else{
				isOpen = false;
				shadow_obj.GetComponent<UISprite>().color = new Color(0.5f,0.5f,0.7f,0f);
				shadow_obj.collider.enabled = false;

				StartCoroutine(Close());
			}

		}else if (target == b_Restart){ // BUTTON Restart
			Application.LoadLevel (Application.loadedLevel);
		} else if (target == b_Menu){	// BUTTON Menu
			Application.LoadLevel ("Global_Map");
		} else if (target == b_Music){	// BUTTON Music

			// The flag is flipped before Changing runs, because Changing reads it to pick the new
			// icon and volume.
			if(MusicManager.musicOn){
				MusicManager.musicOn = false;
			}else{
				MusicManager.musicOn = true;
			}
			MusicBut.GetComponent<UI_CheckBox>().Changing();

		} else if (target == b_Sound){	// BUTTON Sound

			if(MusicManager.soundOn){
				MusicManager.soundOn = false;
			}else{
				MusicManager.soundOn = true;
			}
			SoundBut.GetComponent<UI_Sound_Box>().Changing();
		} 
	}


	/// <summary>
	/// Each step moves Time.deltaTime * 5 of the remaining distance: at 0.02 s per frame that is
	/// 0.1, so from 420 the first step reaches 432.1. It stops within 1 unit of 541, or once the
	/// game reports a pause; Open mirrors this and runs only while paused.
	/// </summary>
	IEnumerator Close(){
		while (menu_obj.localPosition.x < close_p.x - 1 && !GamePlayManager.IsPause()) {
			menu_obj.localPosition = Vector3.Lerp(menu_obj.localPosition, close_p, Time.deltaTime * 5.0f);
			yield return new WaitForSeconds(0.01f);
		}
	}

	IEnumerator Open(){
		while (menu_obj.localPosition.x > open_p.x + 1 && GamePlayManager.IsPause()) {
			menu_obj.localPosition = Vector3.Lerp(menu_obj.localPosition, open_p, Time.deltaTime * 5.0f);
			yield return new WaitForSeconds(0.01f);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
