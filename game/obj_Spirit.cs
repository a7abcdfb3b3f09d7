/*
 * Init tints the sprite and places it at a random x within ±20. Each frame it then rises and loses
 * alpha until it is destroyed.
 */
using UnityEngine;

public class obj_Spirit : MonoBehaviour {
  UISprite sprite;


  public void Init(Color color)
  {
    sprite.color = color;  
    Vector3 pos = new Vector3(Random.Range(-20f, 20f), 0, 0);
    transform.localPosition = pos;
  }

  void Awake()
  {
    sprite = transform.GetComponent<UISprite>();
  }

	void Update () {

    transform.Translate(Vector3.up * Time.deltaTime * 0.2f);
    Color new_color = sprite.color;
    // Alpha drops per frame, not per second. A tower color with alpha 128/255 (about 0.5)
    // therefore fades out in roughly 251 frames.
    new_color.a -= 0.002f;
    sprite.color = new_color;

    if (sprite.color.a <= 0)
    {
      Destroy(gameObject);
    }
	}
}
