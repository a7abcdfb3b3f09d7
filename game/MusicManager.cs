/*
 * Plays menu, battle and result music on one AudioSource kept in a static field, and relays sound
 * on/off changes to listeners. When isInit is false, Awake keeps the object across scene loads and
 * loads the clips; Start plays the menu theme and applies the stored music setting;
 * OnLevelWasLoaded switches tracks by scene name.
 */
using UnityEngine;
using System.Collections.Generic;
using CB_Managers;
using SIDE_TYPE = CB_Managers.MEnum.SIDE_TYPE;

public class MusicManager : MonoBehaviour {
	public static float volumeOn = 0.3f;
	public static float volumeOff = 0f;
	public static string levelName = "Select_Menu";
	public static string previousLevel = "Select_Menu";
	public static bool soundOn = true;
	public static bool musicOn = true;

	static List<AudioClip> battle_music;
	static List<AudioClip> winTheme_music;
	static List<AudioClip> lostTheme_music;
	static AudioClip mainTheme; 
	public static AudioSource music;
	
	public static event System.Action<bool> isSoundChange;

	public static bool isInit;
	public static bool LoadSameLevel;

	void Awake () {
		if(!isInit)
		{
			DontDestroyOnLoad (transform.gameObject);
			
			winTheme_music = new List<AudioClip>();
			winTheme_music.Add((AudioClip)Resources.Load("Music/end_win", typeof(AudioClip)));
			
			lostTheme_music = new List<AudioClip>();
			lostTheme_music.Add((AudioClip)Resources.Load("Music/end_lose", typeof(AudioClip)));
			
			battle_music = new List<AudioClip>();
			battle_music.Add((AudioClip)Resources.Load("Music/battle", typeof(AudioClip)));
			battle_music.Add((AudioClip)Resources.Load("Music/battleRus", typeof(AudioClip)));
			battle_music.Add((AudioClip)Resources.Load("Music/battleUkr", typeof(AudioClip)));
			
			mainTheme = (AudioClip)Resources.Load("Music/mainMenu", typeof(AudioClip));
			music = transform.gameObject.AddComponent<AudioSource>();
		}
	}
	
	void Start () {

		music.clip = mainTheme;
		music.loop = true;
		music.volume = volumeOn;
		music.Play();
		Debug.Log("p_music"+PlayerPrefs.GetInt("p_Music"));
		
			// A missing p_Music key is stored as 1, so music starts on by default; a stored 0
			// mutes it.
			if(!PlayerPrefs.HasKey("p_Music")){
				PlayerPrefs.SetInt("p_Music",1);
			}
			
			if(PlayerPrefs.GetInt("p_Music")==0){
				musicOn=false;
				MusicVolumeSet(false);
			}else{
				
				musicOn=true;
				MusicVolumeSet(true);
			}
			
	
	}

	/// <summary>
	/// For any side other than ST_UA or ST_RU, the current clip is kept and restarted in a loop.
	/// </summary>
	void GetBattleMusic() {
		if (GamePlayManager.PlayerSide == SIDE_TYPE.ST_UA) {
			music.clip = battle_music[2];
		}
		else if (GamePlayManager.PlayerSide == SIDE_TYPE.ST_RU) {
			music.clip = battle_music[1];
		}
		
		music.loop = true;
		music.Play();
	}

	/// <summary>
	/// Both accepted strings pick the same clip; any other string replays the current clip once
	/// without looping.
	/// </summary>
	public static void GetMusicWin(string side) 
	{
		if (side == "ru_win") {
			music.clip = winTheme_music[0];
		}
		else if (side == "ua_win") {
				music.clip = winTheme_music[0];
			}
		
		music.loop = false;
		music.Play();
	}

	public static void GetMusicLost(string side)
	{
		if (side == "ru_lose") {
			music.clip = lostTheme_music[0];

		}
		if (side == "ua_lose") {
			music.clip = lostTheme_music[0];
		}
		
		
		music.loop = false;
		music.Play();
	}

	void OnLevelWasLoaded() {
		previousLevel = levelName;
		levelName = Application.loadedLevelName;
		
		// The menu theme restarts only when arriving at Select_Menu or Global_Map from some other
		// scene; moving between those two leaves the current track playing.
		if ((levelName == "Select_Menu" || levelName == "Global_Map") && previousLevel != "Select_Menu"&& previousLevel != "Global_Map") {
		Debug.Log("previousLevel" + previousLevel);
		Debug.Log("levelName"+ levelName);
		music.clip = mainTheme;
		music.loop = true;
		music.Play();
		}
		
		else if (levelName[0] == 'L' ) 
		{
		GetBattleMusic();
		}
	}

	/// <summary>
	/// Sets the music volume to volumeOn (0.3) or volumeOff (0) without changing musicOn.
	/// </summary>
	public static void MusicVolumeSet(bool on)
	{
		if(on)
			music.volume = volumeOn;
		else
			music.volume = volumeOff;
	}
	
	
	/// <summary>
	/// Only raises isSoundChange; listeners such as MapManager apply the volume themselves.
	/// </summary>
	public static void SoundVolumeSet(bool on)
	{
		if(isSoundChange!=null)
		isSoundChange(on);
	}
	
	
}
