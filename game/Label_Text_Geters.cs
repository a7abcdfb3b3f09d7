/*
 * On start, fills the attached label with the text LocalManager.GetText returns for the Text_Name
 * key.
 */
using UnityEngine;

public class Label_Text_Geters : MonoBehaviour {

	public string Text_Name = string.Empty;

	// Use this for initialization
	void Start () {
		gameObject.transform.GetComponent<UILabel> ().text = LocalManager.GetText (Text_Name);
	}

}
