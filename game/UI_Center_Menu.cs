/*
 * End-of-level panel that reports a win or loss and offers restart, menu and next buttons. Start
 * finds the child objects and loads the victory banner prefab, and all three buttons report to one
 * handler that tells them apart by sender. Show must run before Next is pressed, since it stores
 * the result and, on a win, the next level id that the handler reads.
 */
using UnityEngine;
using DRADELOR.Events;
using System.Collections.Generic;

public class UI_Center_Menu : MonoBehaviour {

	public enum RESULT{
		WIN,
		LOSE
	}

	//PRIVATE ATRIBUTE
	private BasicControl b_Restart;
	private BasicControl b_Menu;
	private BasicControl b_Next;

	private GameObject winBaner;

	private StringLocalizationEnd label;
	private UISprite fase;
	private RESULT curent_result;

	private int next_load_lvl;

	private float dpi_x;
	private float dpi_y;
	//***************

	// Use this for initialization
	void Start () {

		dpi_x = Screen.width / 800f;
		dpi_y = Screen.height / 460f;

		winBaner = (GameObject)Resources.Load ("Preff/WinGameBanner",typeof(GameObject));

		b_Next = transform.FindChild ("b_Next").GetComponent<BasicControl>();
		b_Next.addEventListener (DRADELOR_Event.BUTTON_CLICK, ButtonClickHandler);

		b_Restart = transform.FindChild ("b_Restart").GetComponent<BasicControl>();
		b_Restart.addEventListener (DRADELOR_Event.BUTTON_CLICK, ButtonClickHandler);
		
		b_Menu = transform.FindChild ("b_Menu").GetComponent<BasicControl>();
		b_Menu.addEventListener (DRADELOR_Event.BUTTON_CLICK, ButtonClickHandler);

		label = transform.FindChild ("LabelText").GetComponent<StringLocalizationEnd> ();
		fase = transform.FindChild ("face").GetComponent<UISprite> ();
		
		
	
	}

	void ButtonClickHandler(object target, System.EventArgs args){

		if(target == b_Restart){
			Application.LoadLevel (Application.loadedLevel);
			// Application.LoadLevel takes effect after the current frame, so this flag is already
			// set when the reloaded scene starts.
			MusicManager.LoadSameLevel = true;

		}else if(target == b_Menu){
			Application.LoadLevel ("Global_Map");

		}else if(target == b_Next){
			if(curent_result == RESULT.WIN){

				// Zero means the current level is last in the player's side's list, so the victory
				// banner is shown instead of loading another level.
				if(next_load_lvl!=0){
					Application.LoadLevel ("Level_"+next_load_lvl);
				}else{
					Debug.Log ("End of a game");
					ShowVictoryWindow();
				}

			}else{

				Application.LoadLevel (Application.loadedLevel);
				MusicManager.LoadSameLevel = true;
			}

		}
	}

	/// <summary>
	/// Opens the panel through the shared UI_Menu_In_Game.isOpen flag. On a win it records
	/// completion with the level's 1-based position in the side's list, e.g. [3, 7, 9] on Level_7
	/// gives 2, then stores the following level id.
	/// </summary>
	public void Show(RESULT r){
		curent_result = r; 
		UI_Menu_In_Game.isOpen = true;
		transform.localPosition = new Vector3 (0, 0, -30);

		if(r == RESULT.WIN){
			//Win Condition 

			if(GamePlayManager.PlayerSide == CB_Managers.MEnum.SIDE_TYPE.ST_RU){
				//BACKUP SAVE LVL COMPLITED
				GamePlayManager.SetLevelComplit(Application.loadedLevel, GamePlayManager.ru_next_lvl.IndexOf(GetLevelIdFromName())+1);

				fase.spriteName = "ru_win";
				next_load_lvl = GetNextLoadLvl(GamePlayManager.ru_next_lvl);
				MusicManager.GetMusicWin("ru_win");
			}else if(GamePlayManager.PlayerSide == CB_Managers.MEnum.SIDE_TYPE.ST_UA){
				//BACKUP SAVE LVL COMPLITED
				GamePlayManager.SetLevelComplit(Application.loadedLevel, GamePlayManager.ua_next_lvl.IndexOf(GetLevelIdFromName())+1);
				fase.spriteName = "ua_win";
				next_load_lvl = GetNextLoadLvl(GamePlayManager.ua_next_lvl);
				MusicManager.GetMusicWin("ua_win");
			}

		}else{
			//Lose Condition

			if(GamePlayManager.PlayerSide == CB_Managers.MEnum.SIDE_TYPE.ST_RU){

				fase.spriteName = "ru_lose";
				MusicManager.GetMusicLost("ru_lose");
			}else if(GamePlayManager.PlayerSide == CB_Managers.MEnum.SIDE_TYPE.ST_UA){

				fase.spriteName = "ua_lose";
				MusicManager.GetMusicLost("ua_lose");
			}
		}

		fase.MakePixelPerfect ();
		label.ReUpdate (curent_result);

	}

	/// <summary>
	/// Parses the id from a scene name like Level_7 and returns the list entry after it: with [3,
	/// 7, 9], Level_7 gives 9 and Level_9 gives 0, as 2 + 1 is not below 3. A missing id makes
	/// IndexOf return -1, so the first entry comes back.
	/// </summary>
	int GetNextLoadLvl(List<int> next_array){

		string indexs = Application.loadedLevelName;
		indexs = indexs.Replace ("Level_", string.Empty);
		int id = int.Parse (indexs);

		int i = next_array.IndexOf (id);

		if (i + 1 < next_array.Count) {
			return next_array[i+1];
		}else{
			return 0;
		}
	}

	int GetLevelIdFromName(){
		string indexs = Application.loadedLevelName;
		indexs = indexs.Replace ("Level_", string.Empty);
		return int.Parse (indexs);
	}

	/// <summary>
	/// Places a copy of the banner prefab under this panel at z -80, doubled in x and y.
	/// </summary>
	void ShowVictoryWindow(){
		
		GameObject g = (GameObject)Instantiate (winBaner);
		g.transform.parent = transform;
		g.transform.localPosition = new Vector3 (0, 0, -80);
		g.transform.localScale = new Vector3 (2, 2, 1);
	}






}
