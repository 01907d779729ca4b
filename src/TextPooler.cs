/*
 * Hands out TextData objects from an available list and moves each one to an in-use list. When
 * none is free, it creates a new one subscribed to its own done event. A finished text comes back
 * through OnTextDone, and OnPlayerRespawn returns every in-use text at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class TextPooler : MonoBehaviour
{
  public List<TextData> avaibleTexts;
  public List<TextData> unableTexts;
  private TextData textData;

  public TextData GetText()
  {
    if (avaibleTexts.Count > 0)
    {
      return ReturnText();
    }
    else
    {
      textData = new TextData();
      textData.EOnTextDone += OnTextDone;
      avaibleTexts.Add(textData);
      return ReturnText();
    }
  }

  TextData ReturnText()
  {
    textData = avaibleTexts[0];
    avaibleTexts.RemoveAt(0);
    unableTexts.Add(textData);
    return unableTexts[unableTexts.Count - 1];
  }

  public void OnPlayerRespawn()
  {
    while(unableTexts.Count > 0)
    {
      textData = unableTexts[0];
      unableTexts.Remove(textData);
      avaibleTexts.Add(textData);
    }
  }

  public void OnTextDone(TextData textData)
  {
    unableTexts.Remove(textData);
    avaibleTexts.Add(textData);
  }
}
