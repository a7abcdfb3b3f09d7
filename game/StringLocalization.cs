/*
 * On Start, sets the label to clr_f_1 and chooses text_rus for a Russian, Ukrainian or Belarusian
 * system language, otherwise text_eng. While FxIs_Color_Flashing is set, Update blends the label
 * between the two colors.
 */
using UnityEngine;

public class StringLocalization : MonoBehaviour
{
   
 
  UILabel label;
  public string text_eng = string.Empty;
  public string text_rus = string.Empty;
  
  
  public bool FxIs_Color_Flashing = false;
  public float duration = 1.0f;
  public Color clr_f_1;
  public Color clr_f_2;

  void Start()
  {
    label = transform.GetComponent<UILabel>();
    label.color = clr_f_1;

    if (Application.systemLanguage == SystemLanguage.Russian ||
        Application.systemLanguage == SystemLanguage.Ukrainian ||
        Application.systemLanguage == SystemLanguage.Belarusian)
    {
      label.text = text_rus;
    }
    else
    {
      label.text = text_eng;
    }
  }

  void Update ()
  {
    if (FxIs_Color_Flashing)
    {
      // t runs from 0 up to duration and back, and Lerp clamps it at 1. With duration 2, the label
      // therefore holds clr_f_2 while t is between 1 and 2.
      float t = Mathf.PingPong(Time.time, duration);
      label.color = Color.Lerp(clr_f_1, clr_f_2, t);
    }
  }

  public void ReSet()
  {
   
  }
}
