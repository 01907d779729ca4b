/*
 * Queues achievements gained during play and shows them one per call, spawning a UI entry for each
 * skin and countable reward. OnRewardStage starts only when something is queued. Each later
 * ShowAchievement call clears the previous entries and moves on. After the last one the object
 * disables itself, and OnDisable then empties the queue and hides the panels.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AchievementDisplayer : MonoBehaviour
{
    public Text description;
    public Transform rewardParent;
    
    public GameObject achievementRewardUIObject;

    public AchievementData achievementData;

    private List<Achievement> newAchievements;
    /// <summary>
    /// Index of the next queued achievement to show.
    /// </summary>
    private int iterator;

    private List<GameObject> rewards;

    private void Awake()
    {
        newAchievements = new List<Achievement>();
        rewards = new List<GameObject>();
    }

    public void OnRewardStage()
    {
        Debug.Log("OnRewardStage");

        if (newAchievements.Count > 0)
        {
            ShowAchievement();
        }
    }

    /// <summary>
    /// Resets everything, so the next activation starts with an empty queue and no spawned entries.
    /// </summary>
    private void OnDisable()
    {
        ClearRewards();

        newAchievements.Clear();
        iterator = 0;

        rewardParent.gameObject.SetActive(false);
        description.gameObject.SetActive(false);
    }
    

    public void ShowAchievement()
    {
        Debug.Log("Show Achievement");

        ClearRewards();
        // An iterator equal to the count means every queued achievement has been shown.
        if (iterator != newAchievements.Count)
        {
            description.gameObject.SetActive(true);
            rewardParent.gameObject.SetActive(true);
            description.text = newAchievements[iterator].description;
                    
            for (int i = 0; i < newAchievements[iterator].reward.skins.Count; i++)
            {
                var reward = Instantiate(achievementRewardUIObject, rewardParent);
                reward.GetComponentInChildren<Text>().text = newAchievements[iterator].reward.skins[i].skinName;
                rewards.Add(reward);
            }
            
            for (int i = 0; i < newAchievements[iterator].reward.countableRewards.Count; i++)
            {
                var reward = Instantiate(achievementRewardUIObject, rewardParent);
                reward.GetComponentInChildren<Text>().text = newAchievements[iterator].reward.countableRewards[i].count + " " + (string)newAchievements[iterator].reward.countableRewards[i].collectableType;
                rewards.Add(reward);
            }

            iterator++;
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void NewAchievement(Achievement newAchievement)
    {
        newAchievements.Add(newAchievement);
        Debug.Log("new achievement: " + newAchievement.description);
    }
    

    private void ClearRewards()
    {
        for (int i = 0; i < rewards.Count; i++)
        {
            Destroy(rewards[i]);
        }
        rewards.Clear();
    }
    
}
