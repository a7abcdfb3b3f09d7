/*
 * A click moves a target object to toThisPosition and sends the app button, stat button and label
 * to configurable positions, which default to x = -10000 off screen. It then prints the stat
 * button's world position.
 */
using UnityEngine;

public class ui_statButtons : MonoBehaviour
{
	public GameObject ObjectThatWillBeMoved;
	public Vector3 toThisPosition = new Vector3 (0f, 0f, 1f);
	Vector3 startingPosition;
	public UIButton appButton;
	public UIButton statButton;
	public UILabel lableThatWillBeMoved;
	public Vector3 here=new Vector3(-10000f,0f,0f);
	public Vector3 andHere=new Vector3(-10000f,0f,0f);
	public Vector3 andEvenHere=new Vector3(-10000f,0f,0f);

	void OnClick ()
	{
		ObjectThatWillBeMoved.transform.localPosition = toThisPosition;
		appButton.transform.localPosition = here;
		statButton.transform.localPosition = andHere;
		lableThatWillBeMoved.transform.localPosition = andEvenHere;
		print (statButton.transform.position);
	}
}
