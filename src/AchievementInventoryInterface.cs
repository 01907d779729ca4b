/*
 * Turns an achievement's reward into game events: every countable reward is raised on
 * Event_Countable, then every skin on Event_Skin, one raise per list entry, countables first.
 */
using UnityEngine;

public class AchievementInventoryInterface : MonoBehaviour
{
    public GameEvent_Countable Event_Countable;
    public GameEvent_Skin Event_Skin;

    public void AchievementRewardGained(Achievement achievement)
    {
        AchievementReward reward = achievement.reward;

        for (int i = 0; i < reward.countableRewards.Count; i++)
        {
            Event_Countable.Raise(reward.countableRewards[i]);
        }

        for (int i = 0; i < reward.skins.Count; i++)
        {
            Event_Skin.Raise(reward.skins[i]);
        }
    }
}
