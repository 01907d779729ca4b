/*
 * Displays one Title. Set stores the title, instantiates its canvas object under titleParent, and
 * fills the name and one effect text per effect in the title's colour, so effectTexts needs at
 * least that many entries. OnWearTitle raises onWearTitle with the stored title.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class WardrobeDisplayer_Title : MonoBehaviour
{
  [ReadOnly] public Title title;
  public RectTransform titleParent;
  public TextMeshProUGUI titleName;
  public List<TextMeshProUGUI> effectTexts;
  public GameEvent_Title onWearTitle;
  public GameEvent_GameObject onChangeTitleDisplayer;
  private TextMeshProUGUI currentObje;
  public void Set(Title newTitle)
  {
    title = newTitle;
    Instantiate(title.titleCanvasObject, titleParent);
    titleName.text = title.title.value;
    titleName.color = title.titleColor.color;
    for(int a = 0; a < title.effects.Count; a++)
    {
      effectTexts[a].text = title.effects[a].description;
      effectTexts[a].color = title.titleColor.color;
    }
  }

  public void OnWearTitle()
  {
    onWearTitle.Raise(title);
  }
}
