/*
 * Drifts the object left every frame and destroys it once its local x passes -750.
 */
using UnityEngine;

public class obj_Sky_Mover : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {

    transform.Translate((Vector3.left/16) * Time.deltaTime);
    if (transform.localPosition.x < -750.0f)
    {
      Destroy(transform.gameObject);
    }
	
	}
}
