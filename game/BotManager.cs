using UnityEngine;
using SIDE_TYPE = CB_Managers.MEnum.SIDE_TYPE;

/// <summary>
/// Plays the side the player did not take: at a steady interval one of its towers holding more
/// than one soldier sends them at the weakest tower of another side.
/// </summary>
public class BotManager : MonoBehaviour {

	public const float STEP_TIME = 5f;
	public SIDE_TYPE bot_side;
	private float last_time;

	void Awake () {
		bot_side = GamePlayManager.PlayerSide == SIDE_TYPE.ST_RU ? SIDE_TYPE.ST_UA : SIDE_TYPE.ST_RU;
		last_time = Time.time;
	}

	void Update () {
		if (GamePlayManager.IsPause () || Time.time < last_time + STEP_TIME) return;
		last_time = Time.time;
		obj_Tower[] towers = GetComponentsInChildren<obj_Tower> ();
		foreach (obj_Tower from in towers) {
			if (from.side != bot_side || from.inside_count <= 1) continue;
			obj_Tower target = null;
			foreach (obj_Tower t in towers) {
				if (t.side != bot_side && (target == null || t.inside_count < target.inside_count)) target = t;
			}
			if (target != null) from.SetTarget (target.transform);
			return;
		}
	}
}
