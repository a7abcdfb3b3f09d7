using UnityEngine;

public class StringLocalizationEnd : MonoBehaviour {

  UILabel label;

  void Start()
  {
    label = transform.GetComponent<UILabel>();

  }

  /// <summary>
  /// Any result other than WIN shows the lose text.
  /// </summary>
  public void ReUpdate(UI_Center_Menu.RESULT r)
  {
    if (r == UI_Center_Menu.RESULT.WIN)
    {
      label.text = LocalManager.GetText("win");
    }
    else
    {
      label.text = LocalManager.GetText("lose");
    }
  }
}
