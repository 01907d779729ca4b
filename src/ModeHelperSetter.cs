using System.Collections.Generic;
using UnityEngine;
/*
Bir oyun moduna ilk defa giriş yapıldığında Ödül ve timer arasındaki panel aktif edilir ve oyun başlamaz
Başka seçenek seçilip oyun oynandığında bu eklenti o zamanki moda kaydedilir
tekrar oyuna granıldığı zaman eğer kayıtlı ise açmaz direk oyunu başlatır
*/
public class ModeHelperSetter : MonoBehaviour
{
    [ReadOnly]
    public StringVariable currentModeName;
    public string pathExtension;

    public GameRuleInterface gameRuleInterface;
    public List<ModeNameAndHelper> modes;

    private int firstPlay;



    public void OnModeChanged(StringVariable modeName)
    {
        currentModeName = modeName;
    }

    /// <summary>
    /// Modes with no helper entry start the timer at once; otherwise the helper shows only the
    /// first time and the timer is then left to whoever closes it.
    /// </summary>
    public void CheckModeHelperShowed()
    {
        if(!ModeExists())
        {
            gameRuleInterface.OnStartTimer();
            return;
        }

        // The key is the mode name plus pathExtension; a missing key reads as 1, meaning never
        // played.
        firstPlay = PlayerPrefs.GetInt(currentModeName.value + pathExtension, 1);

        if (firstPlay == 1)
        {
            // Saved before the panel opens, so the helper is shown at most once per key even if
            // the match is left early.
            PlayerPrefs.SetInt(currentModeName.value + pathExtension, 0);

            for (int i = 0; i < modes.Count; i++)
            {
                if(modes[i].modeName == currentModeName)
                {
                    modes[i].helperObject.SetActive(true);
                }
            }
        }
        else
        {
            gameRuleInterface.OnStartTimer();
        }
    }

    private bool ModeExists()
    {
        for (int i = 0; i < modes.Count; i++)
        {
            if(modes[i].modeName == currentModeName)
            {
                return true;
            }
        }
        return false;
    }
}
