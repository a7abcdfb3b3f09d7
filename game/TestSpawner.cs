/*
 * Start sets the sprite depth from local y. Every 1.5 seconds, Update clones spawn_obj nine times
 * at this position under the same parent, mirrored toward enemyPos.
 */
using UnityEngine;

public class TestSpawner : MonoBehaviour
{

  public GameObject spawn_obj;
  public int side;
  float spawn_last_time = 0.0f;
  public Transform enemyPos;

  float[] spd = new float[9] { 1.15f, 1.1f, 1.05f, 1.0f, 1.0f, 1.0f, 1.05f, 1.1f, 1.15f };

  void Start()
  {
    // For example, with y = 120, side 1 gets depth 2120 and any other side gets -120.
    transform.GetComponent<UISprite>().depth = (int)transform.localPosition.y;
    if (side == 1)
    {
      transform.GetComponent<UISprite>().depth += 2000;
    }
    else
    {
      transform.GetComponent<UISprite>().depth *= -1;
    }
  }

  void Update()
  {
    if (Time.time > spawn_last_time + 1.5f)
    {
      float radius = 200;
     
      const float base_speed = 1.2f;
      for (int i = 0; i < 9; i++)
      {
	      spawn_last_time = Time.time;
	      GameObject obj = (GameObject)Instantiate(spawn_obj, transform.position, transform.rotation);
	      obj.transform.parent = transform.parent;
	      int koef = 32;
	      // The x scale is negated when enemyPos lies to the right, so the clone faces it.
	      if (enemyPos.localPosition.x > transform.localPosition.x)
	      {
	        koef = -32;
	      }
	      obj.transform.localScale = new Vector3(koef, 32, 1);
        radius -= 50;
      }
    }
  }

}
