/*
 * Fills a title list under parentObject from the inventory's titles. OnSetTitlePart shows
 * rooterObject when there are no titles. Otherwise it hides rooterObject and instantiates a
 * WardrobeDisplayer_Title only for titles that no existing displayer holds, so repeat calls add no
 * duplicates. OnTitleChanged finds the displayer for a title and lets it raise its wear event.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleSetterUI : MonoBehaviour
{
  public InventorySetter inventorySetter;

  public GameObject parentObject;
  public GameObject rooterObject;
  public GameObject titleDisplayerObje;
  public GameObject splitterObje;
  private bool titleFound;
  private WardrobeDisplayer_Title displayer;
  private WardrobeDisplayer_Title[] displayers;
  private GameObject obje;
  public void OnSetTitlePart()
  {
    // Displayers that existed before this call; the array is gathered again once new ones are
    // created below.
    displayers = parentObject.GetComponentsInChildren<WardrobeDisplayer_Title>();
    if(inventorySetter.inventory.titles.Count == 0)
    {
      rooterObject.SetActive(true);
    }
    else
    {
      rooterObject.SetActive(false);
      for(int a = 0; a < inventorySetter.inventory.titles.Count; a++)
      {
        titleFound = false;
        for(int b = 0; b < displayers.Length; b++)
        {
          if(inventorySetter.inventory.titles[a] == displayers[b].title)
          {
            titleFound = true;
            break;
          }
        }
        if(!titleFound)
        {
          obje = Instantiate(titleDisplayerObje, parentObject.transform);
          displayer = obje.GetComponent<WardrobeDisplayer_Title>();
          displayer.Set(inventorySetter.inventory.titles[a]);
        }
      }
      displayers = parentObject.GetComponentsInChildren<WardrobeDisplayer_Title>();
    }
  }

  public void OnTitleChanged(Title title)
  {
    // OnSetTitlePart must have run first, since the displayers array is gathered only there.
    for(int a = 0; a < displayers.Length; a++)
    {
      if(displayers[a].title == title)
      {
        displayers[a].OnWearTitle();
        break;
      }
    }
  }
}
