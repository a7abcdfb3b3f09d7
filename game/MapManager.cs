/*
 * Runs one battle map: Awake loads sound clips, adds the audio source and starts a one-second
 * timer, Start collects the child towers and resets the soldier list and side counts, and static
 * helpers then answer tower, soldier and end-of-game questions for other scripts. All state is
 * static, so the helpers depend on this component's Awake and Start having run in the current
 * scene. CheckEnd ends the game once, showing the result menu and recording statistics through
 * StatisticWork.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using CB_Managers;
using System.Timers;
using SIDE_TYPE = CB_Managers.MEnum.SIDE_TYPE;




public class MapManager : MonoBehaviour {

	/// <summary>
	/// Highest tower level; the level tables below have entries for indexes 0 to 3, with index 0
	/// left at 0 so level numbers index them directly.
	/// </summary>
	public const int MAX_TOWER_LVL = 3;
	public const float SPAWN_TIME =  1.5f;
	public const int MOVE_RADIUS =  200;
	
	#region FUNCTIONS ARRAYS
	
	static string[] tower_sprite_name = new string[]{
		"NO_tower_1",
		"RU_tower_1",
		"UA_tower_1"
	};
	
	static int[] tower_max_count = new int[]{
		0,
		50,		//lv1 
		100,	//lv2 
		150,	//lv3
	};
	
	static float[] tower_production_time = new float[]{
		0,
		2,	//lv1 
		1.5f,	//lv2 
		1f,		//lv3 
	};
	
	static int[] tower_lvlup_cost = new int[]{
		0,
		10,		//lv1 
		20,		//lv2 
		20,
	};
	
	/// <summary>
	/// Nine move-time factors for speed indexes 0 to 8, lowest at the middle entries 3 to 5 and
	/// rising toward both ends.
	/// </summary>
	static float[] soldier_move_time = new float[]{
		1.15f,
		1.1f,
		1.05f,
		1,
		1,
		1,
		1.05f,
		1.1f,
		1.15f,
		
	};
	
	
	#endregion FUNCTIONS ARRAYS

	public static BotManager bot_m;
	public static UI_Center_Menu center_menu;
	
	/// <summary>
	/// Extra soldier count per side that GetSoldCount adds to tower totals; Start adds only ST_RU
	/// and ST_UA, so other sides have no key.
	/// </summary>
	public static Dictionary<SIDE_TYPE, int> in_out_char;
	
	public  static event System.Action ReupdatePountWorkUI;
	
	static List<obj_Tower> tower_list;
	
	public static List<test_Solder> solder_list = new List<test_Solder>();
	
	public static AudioClip attack_sound;
	static List<AudioClip> move_sound;
	
	public static AudioSource audio;
	static float current_volume = 0.5f;
	
	
	
	/// <summary>
	/// Set once a result is shown, so CheckEnd shows at most one result per map; Awake resets it.
	/// </summary>
	static  bool IsShowed;
	private static System.Timers.Timer playTime;
	
	
	
	
	void OnDisable()
	{
		MusicManager.isSoundChange -= HandleisSoundChange;
	}
	
	void OnDestroy()
	{
		playTime.Dispose();
	}
	
	
	void Awake(){
		
		attack_sound = (AudioClip)Resources.Load("Sounds/war_sound_2", typeof(AudioClip));
		move_sound = new List<AudioClip>();
		move_sound.Add((AudioClip)Resources.Load("Sounds/com_go", typeof(AudioClip)));
		move_sound.Add((AudioClip)Resources.Load("Sounds/ct_affirm", typeof(AudioClip)));
		move_sound.Add((AudioClip)Resources.Load("Sounds/ct_coverme", typeof(AudioClip)));
		move_sound.Add((AudioClip)Resources.Load("Sounds/followme", typeof(AudioClip)));
		move_sound.Add((AudioClip)Resources.Load("Sounds/letsgo", typeof(AudioClip)));
		move_sound.Add((AudioClip)Resources.Load("Sounds/roger", typeof(AudioClip)));
		move_sound.Add((AudioClip)Resources.Load("Sounds/yea_baby", typeof(AudioClip)));
		move_sound.Add((AudioClip)Resources.Load("Sounds/yea_ok", typeof(AudioClip)));
		move_sound.Add((AudioClip)Resources.Load("Sounds/yes_sir", typeof(AudioClip)));
		
		transform.gameObject.AddComponent<AudioListener>();
		audio = transform.gameObject.AddComponent<AudioSource>();
		audio.playOnAwake = false;
		audio.loop = false;
		audio.pitch = 1.5f;
		audio.volume = current_volume;
		
		MusicManager.isSoundChange += HandleisSoundChange;
		
		IsShowed = false;
		
		PlayedSeconds = 0;
		// System.Timers.Timer counts real seconds on a thread-pool thread, independent of
		// Time.timeScale and frame rate; each Elapsed event adds one to PlayedSeconds.
		playTime = new System.Timers.Timer(1000);
		playTime.Elapsed += new ElapsedEventHandler(OnTick);
		playTime.Start();
		playTime.InitializeLifetimeService();
	}
	
	private static int PlayedSeconds = 0;
	private void OnTick(object source, ElapsedEventArgs e)
	{
		PlayedSeconds++;
	}
	
	
	void HandleisSoundChange (bool on)
	{
		if(on)
			current_volume = 0.5f;
		else
			current_volume = 0;
		
		if(audio != null)
			audio.volume =current_volume;
		
	}
		
		
	

	// Use this for initialization
	void Start () {
		bot_m = transform.GetComponent<BotManager>();
		center_menu = GameObject.Find("CenterMenu").GetComponent<UI_Center_Menu>();

		// Scales the map for the screen width against a 1024-pixel base: at width 2048, k is 0.5
		// and x and y double, while z is kept.
		float k = 1024f / Screen.width;
		transform.localScale = new Vector3(transform.localScale.x /k, transform.localScale.y /k, transform.localScale.z);

		tower_list = transform.GetComponentsInChildren<obj_Tower>().ToList();
		solder_list = new List<test_Solder>();
		
		
		Debug.Log(tower_list.Count);

		in_out_char = new Dictionary<SIDE_TYPE, int>();
		in_out_char.Add(SIDE_TYPE.ST_RU,0);
		in_out_char.Add(SIDE_TYPE.ST_UA, 0);
		UpdateCharCountInGame();
		
	
	}


	public static void UpdateCharCountInGame () {

		if(ReupdatePountWorkUI!=null){
			ReupdatePountWorkUI();
		}
	}
	#region FUNCTIONS
	
	public static string GetTowerSprite(SIDE_TYPE side){
		// Indexes by the enum's integer value, so the sprite names must follow SIDE_TYPE's order.
		return tower_sprite_name[(int)side];
	}
	
	public static int GetTowerMaxCount(int lvl){
		return tower_max_count[lvl];
	}
	
	public static float GetTowerProducTime(int lvl){
		return tower_production_time[lvl];
	}
	
	public static int GetTowerLvlUPCost(int lvl){
		return tower_lvlup_cost[lvl];
	}
	
	
	public static float GetSolderSpeed(int spd_index){
		return soldier_move_time[spd_index];
	}
	
	public static int GetSoldCount(SIDE_TYPE side){
		int count =0;
		foreach(obj_Tower t in tower_list){
			if(t.side == side){
				count+= t.inside_count;
			}
		}
		// Adds the side's in_out_char entry; a side without a key throws KeyNotFoundException.
		count += in_out_char[side];
		return count;
	}
	
	
	public static int GetAtackedMe(obj_Tower tower){
		int count =0;
		foreach(test_Solder t in solder_list){
			// Counts soldiers aiming at this tower that belong to another side; the tower's own
			// soldiers heading there are ignored.
			if(tower == t.target_towet && tower.side != t.side){
				count++;
			}
		}
		return count;
	}
	
	public static void CheckEnd(){
		
		int alies =0;
		int enemies =0;
		// Towers of sides other than the player's and the bot's count toward neither total.
		foreach(obj_Tower t in tower_list){
			if(t.side==GamePlayManager.PlayerSide){
				alies++;
			}else if(t.side==bot_m.bot_side){
				enemies++;
			}
		}
		
		Debug.Log("IsShowed "+IsShowed);
		// Loss is checked first, so if both totals reach zero the player loses.
		if(alies==0 && !IsShowed){
			center_menu.Show(UI_Center_Menu.RESULT.LOSE);
			IsShowed = true;
			
			StatisticWork.LostTimes++;
			GetStatistics(false);
		}else if(enemies==0 && !IsShowed){
			center_menu.Show(UI_Center_Menu.RESULT.WIN);
			IsShowed = true;
			
			StatisticWork.WonTimes++;
			GetStatistics(true);
		}
		
	}
	
	private static void GetStatistics(bool won){
		playTime.Dispose();
		StatisticWork.PlaysLevels++;
		obj_Tower.statisticsCount();
		// Only a won level counts. A stored value of 0 means there is no record yet, so the first
		// won level always sets it.
		if(won && (StatisticWork.FastestLevelSeconds > PlayedSeconds || StatisticWork.FastestLevelSeconds == 0)){
			StatisticWork.FastestLevelSeconds = PlayedSeconds;
			StatisticWork.FastestLevelName = Application.loadedLevelName;
			PlayedSeconds = 0;
			playTime.Stop();
		}
	}
	
	#endregion FUNCTIONS
	
	private static AudioClip GetMoveSound() {
		return move_sound[UnityEngine.Random.Range(0, move_sound.Count)];
	}
	
	public static void PlayMoveSound()
	{
		audio.clip = GetMoveSound();
		audio.pitch = 1.5f;
		audio.Play();
	}
}
