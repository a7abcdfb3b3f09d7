using UnityEngine;


public class ParabolaTest : MonoBehaviour {
  public GameObject to_move;

  void Start () {
  
  }
	
	// Update is called once per frame
	void Update () {

    // Moves a deltaTime fraction of the remaining way each frame, slowing as it nears to_move.
    transform.localPosition = Vector3.Slerp(transform.localPosition, to_move.transform.localPosition, Time.deltaTime * 1.0f);
	
	}
}
