/*
 * Shows one skin in the wardrobe and raises onSkinChanged with that skin when it is worn.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class WardrobeSkinDisplayer : MonoBehaviour
{
    public GameEvent_Skin onSkinChanged;
    public TextMeshProUGUI skinName;
    public List<TextMeshProUGUI> skinFeatureTexts;
    public Image skinImage;
    [ReadOnly] public Skin skin;
    /// <summary>
    /// All feature texts are blanked first so that none from an earlier skin remain. Each effect
    /// then fills the text at its own index, so there must be at least as many texts as effects.
    /// </summary>
    public void Set(Skin skin)
    {
        for(int i = 0; i < skinFeatureTexts.Count;i++){
            skinFeatureTexts[i].text = "";
        }
        this.skin = skin;
        skinName.text = skin.skinName;
        skinName.color = skin.displayColor.color;
        skinImage.sprite = skin.skinBirdviewImage;
        for(int i = 0; i < skin.skinEffects.Count;i++){
            skinFeatureTexts[i].text = skin.skinEffects[i].description;
            skinFeatureTexts[i].color = skin.displayColor.color;
        }
    }
    public void OnWearSkin()
    {
        onSkinChanged.Raise(skin);
    }


}
