/*
 * Keeps lifetime play statistics in PlayerPrefs: each static property reads or writes one key on
 * every access, so nothing is cached and values survive between sessions. A key that was never set
 * reads as 0, and increments such as WonTimes++ perform a get followed by a set. MapManager
 * updates these when a map ends, and NullStatistics resets all of them.
 */
using UnityEngine;

public class StatisticWork : MonoBehaviour {
	public static int PlaysLevels
    {
		 get {
            return PlayerPrefs.GetInt("pp_PlaysLevels");
        } 
        set {
            PlayerPrefs.SetInt("pp_PlaysLevels", value);
        }
	}
	
	/// <summary>
	/// Stored under the key pp_EnemiesWon, which differs from the property name; renaming the key
	/// would lose stored values.
	/// </summary>
	public static int EnemySoldiersDefeated
    {
		 get {
            return PlayerPrefs.GetInt("pp_EnemiesWon");
        } 
        set {
            PlayerPrefs.SetInt("pp_EnemiesWon", value);
        }
	}
	
	/// <summary>
	/// Whole seconds counted by MapManager's timer; 0 means no fastest level is stored yet.
	/// </summary>
	public static int FastestLevelSeconds
    {
		 get {
            return PlayerPrefs.GetInt("pp_FastestLevelSeconds");
        } 
        set {
            PlayerPrefs.SetInt("pp_FastestLevelSeconds", value);
        }
	}
	
	public static string FastestLevelName
    {
		 get {
            return PlayerPrefs.GetString("pp_FastestLevelName");
        } 
        set {
            PlayerPrefs.SetString("pp_FastestLevelName", value);
        }
	}
	
	public static int EnemyTowersCaptured{
		 get {
            return PlayerPrefs.GetInt("pp_EnemyTowersCaptured");
        } 
        set {
            PlayerPrefs.SetInt("pp_EnemyTowersCaptured", value);
        }
	}
	
	public static int NeutralTowersCaptured
    {
		 get {
            return PlayerPrefs.GetInt("pp_NeutralTowersCaptured");
        } 
        set {
            PlayerPrefs.SetInt("pp_NeutralTowersCaptured", value);
        }
	}
	
	public static int TotalTowersCaptured
    {
		 get {
            return PlayerPrefs.GetInt("pp_TotalTowersCaptured");
        } 
        set {
            PlayerPrefs.SetInt("pp_TotalTowersCaptured", value);
        }
	}
	
	public static int TowersLost
    {
		 get {
            return PlayerPrefs.GetInt("pp_TowersLost");
        } 
        set {
            PlayerPrefs.SetInt("pp_TowersLost", value);
        }
	}
	
	public static int WonTimes{
		 get {
            return PlayerPrefs.GetInt("pp_WonTimes");
        } 
        set {
            PlayerPrefs.SetInt("pp_WonTimes", value);
        }
	}
	
	public static int LostTimes
    {
		 get {
            return PlayerPrefs.GetInt("pp_LostTimes");
        } 
        set {
            PlayerPrefs.SetInt("pp_LostTimes", value);
        }
	}


	static int total = 0;
	
	void Start () {
		Debug.Log(PlaysLevels);
		
	}
	
	/// <summary>
	/// Zeroing FastestLevelSeconds makes the next won level set a new record, since MapManager
	/// treats 0 as no record.
	/// </summary>
	public static void NullStatistics(){
		PlaysLevels = 0;
		EnemySoldiersDefeated = 0;
		EnemyTowersCaptured = 0;
		TowersLost = 0;
		FastestLevelSeconds = 0;
		WonTimes = 0;
		LostTimes = 0;
		TotalTowersCaptured = 0;
		NeutralTowersCaptured = 0;
		FastestLevelName = null;
	}
}
