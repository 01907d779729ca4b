/*
 * Each time it is enabled, it unlocks the mode button if the current main level has reached
 * necessaryLevel and locks it otherwise. The image is tinted with the button's own normal or
 * disabled color.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelModeButton : MonoBehaviour
{
    public MainLevelSetter mainLevelSetter;
    public int necessaryLevel;
    public Button modeButton;
    public Image buttonImage;
    
    
    private void OnEnable()
    {
        if(mainLevelSetter.currentLevel >= necessaryLevel)
        {
            buttonImage.color = modeButton.colors.normalColor;
            modeButton.interactable = true;
        }
        else
        {
            buttonImage.color = modeButton.colors.disabledColor;
            modeButton.interactable = false;
        }
    }
}
