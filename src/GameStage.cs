/*
 * A Stage that shows or hides its own GameObject, and whose Change ignores every name.
 */
using UnityEngine;

public class GameStage : Stage
{
    public override void Activate()
    {
        gameObject.SetActive(true);
    }

    public override void Change(string stage)
    {
    }

    public override void Deactivate()
    {
        gameObject.SetActive(false);
    }
}
