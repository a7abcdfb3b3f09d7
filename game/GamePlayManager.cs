using UnityEngine;
using System.Collections.Generic;
using SIDE_TYPE = CB_Managers.MEnum.SIDE_TYPE;

/// <summary>
/// The side the player plays, each side's campaign, the pause and the player's orders: a tap on
/// one of the player's towers selects it, a tap on another tower sends the soldiers there.
/// </summary>
public static class GamePlayManager {

	/// <summary>
	/// Handed in by the side-select screen.
	/// </summary>
	public static SIDE_TYPE PlayerSide = SIDE_TYPE.ST_UA;

	/// <summary>
	/// Ids of the "Level_<id>" scenes in playing order.
	/// </summary>
	public static List<int> ru_next_lvl = new List<int>{ 1, 2, 3 };
	public static List<int> ua_next_lvl = new List<int>{ 1, 2, 3 };

	static obj_Tower selected;

	public static bool IsPause () {
		return UI_Menu_In_Game.isOpen;
	}

	/// <summary>
	/// number is the level's 1-based place in the player's campaign.
	/// </summary>
	public static void SetLevelComplit (int level, int number) {
		PlayerPrefs.SetInt ("LevelComplit_" + level, number);
	}

	public static void TowerClick (obj_Tower tower) {
		if (IsPause ()) return;
		obj_Cell cell = GameObject.Find ("obj_Cell").GetComponent<obj_Cell> ();
		if (selected != null && selected != tower && selected.side == PlayerSide) {
			selected.SetTarget (tower.transform);
			MapManager.PlayMoveSound ();
			cell.Hide ();
			selected = null;
		} else if (tower.side == PlayerSide && tower.inside_count > 1) {
			selected = tower;
			cell.Show (tower.transform.localPosition);
		}
	}
}
