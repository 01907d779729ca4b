/*
 * A Stage that shows or hides its GameObject. Change checks for the name "Game" but takes no
 * action for it or for any other name.
 */
using UnityEngine;

public class MenuStage : Stage
{
    public override void Activate()
    {
        gameObject.SetActive(true);
    }

    public override void Change(string stageName)
    {
        if (stageName == "Game")
        {
            
        }
    }

    public override void Deactivate()
    {
        gameObject.SetActive(false);
    }
}
