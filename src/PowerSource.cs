/*
 * A building whose destruction, after the base handling, ends the game by raising
 * onGameEndedWithSituation with gameLostSituation.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UIElements;

public class PowerSource : TargetBuild
{
    public GameEvent_StringVariable onGameEndedWithSituation;
    public StringVariable gameLostSituation;

    public override void OnBuildDestroyed(Player destroyer)
    {
        base.OnBuildDestroyed(destroyer);

        Debug.Log("Game ended by \"Power Source Destroy\"");
        onGameEndedWithSituation.Raise(gameLostSituation);
    }
}
