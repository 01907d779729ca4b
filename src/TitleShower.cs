/*
 * Keeps one instance of the current title's canvas object under this transform, destroying the
 * previous instance before creating the new one.
 */
using UnityEngine;
using TMPro;

public class TitleShower : MonoBehaviour
{
  private TextMeshProUGUI currentObje;
  public TMP_Text titleText;
  private GameObject titleObject;
  public void OnTitleChanged(Title title)
  {
    if(titleObject == null)
    {
      titleObject = Instantiate(title.titleCanvasObject, transform);
    }
    else
    {
      Destroy(titleObject);
      titleObject = Instantiate(title.titleCanvasObject, transform);
    }
  }
}
