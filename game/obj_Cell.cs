/*
 * Awake caches the child Cell sprite and its starting color. Show moves the object and restores
 * that color, and Hide makes the sprite fully transparent.
 */
using UnityEngine;

public class obj_Cell : MonoBehaviour {
  UISprite cell_sprite;
  Color start_color;


  void Awake()
  {
    cell_sprite = transform.FindChild("Cell").GetComponent<UISprite>();
    start_color = cell_sprite.color;
  }

	public void Show(Vector3 pos)
  {
    transform.localPosition = pos;
    cell_sprite.color = start_color;
  }
  public void Hide()
  {
    cell_sprite.color = new Color(1, 1, 1, 0);
  }
}
