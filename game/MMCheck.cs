/*
 * Creates a MusicManager from its resource prefab only when none exists, renaming the clone so
 * later checks find it.
 */
using UnityEngine;

public class MMCheck : MonoBehaviour {

    void Start() {
        if (!GameObject.Find("MusicManager")) {
            GameObject PREF = (GameObject)Resources.Load("Preff/MusicManager", typeof(GameObject));
            GameObject MMan = (GameObject)Instantiate(PREF);
            MMan.name = "MusicManager";
        }
    }

}
