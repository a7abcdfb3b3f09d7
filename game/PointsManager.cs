/*
 * Declares three static fields and an empty Start; no logic runs here.
 */
using UnityEngine;
using CB_Managers;

public class PointsManager : MonoBehaviour {




	static float k;
	static float j;
	void Start() {
	}

		static int stars = 3;
}
