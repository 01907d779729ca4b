/*
 * Drives one achievement root's card: progress slider, score texts, description, reward labels and
 * collect button. SetAchievementDisplayer draws the root's current tier. OnRewardCollected raises
 * the reward events, moves the root to the next tier and redraws. Once the root has no tiers left,
 * the card shows the completed image and disables the button.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AchievementDisplayerSetter : MonoBehaviour
{
    public List<TextMeshProUGUI> rewardTexts;

    public GameEvent onRewardCollected;

    public GameEvent_Skin onSkinGained;
    public GameEvent_Countable onCountableGained;
    public GameEvent_Title onTitleGained;

    public Button collectButton;

    public TextMeshProUGUI currentScoreText;
    public TextMeshProUGUI requiredScoreText;

    public TextMeshProUGUI modeConditionText;

    public Image completedImage;

    public Slider slider;

    [ReadOnly] public AchievementRoot root;

    private int currentScore;
    private int necessaryScore;
    private int rewardCounter;


    public void SetAchievementRoot(AchievementRoot root)
    {
        this.root = root;
        SetAchievementDisplayer();
    }

    private void OnEnable()
    {
        SetAchievementDisplayer();
    }

    public void SetAchievementDisplayer()
    {
        // OnEnable can run before a root is assigned; in that case nothing is drawn.
        if (root == null)
        {
            return;
        }


        if (root.currentLevel >= root.achievements.Count)
        {
            RootCompleted();
            return;
        }

        necessaryScore = root.achievements[root.currentLevel].necessaryScore;
        currentScore = root.currentScore;

        slider.maxValue = necessaryScore;
        slider.value = currentScore;

        currentScoreText.text = currentScore.ToString();
        requiredScoreText.text = necessaryScore.ToString();

        modeConditionText.text = root.achievements[root.currentLevel].description;

        // Reward labels fill slots in a fixed order: countables, then skins, then the title.
        // rewardTexts needs at least as many slots as the tier has rewards; the loop below blanks
        // the unused slots.
        rewardCounter = 0;
        for (int i = 0; i < root.achievements[root.currentLevel].reward.countableRewards.Count; i++)
        {
            rewardTexts[rewardCounter].text = root.achievements[root.currentLevel].reward.countableRewards[i].count +
                                              " " + (string)root.achievements[root.currentLevel].reward
                                                  .countableRewards[i].collectableType;
            rewardTexts[rewardCounter].color = root.achievements[root.currentLevel].reward.countableRewards[i].displayColor.color;

            rewardCounter++;
        }

        for (int i = 0; i < root.achievements[root.currentLevel].reward.skins.Count; i++)
        {
            rewardTexts[rewardCounter].text =
                root.achievements[root.currentLevel].reward.skins[i]
                    .skinName;
            rewardTexts[rewardCounter].color = root.achievements[root.currentLevel].reward.skins[i].displayColor.color;
            rewardCounter++;
        }

        if (root.achievements[root.currentLevel].reward.title != null)
        {
            rewardTexts[rewardCounter].text = root.achievements[root.currentLevel].reward.title.title;
            rewardTexts[rewardCounter].color = root.achievements[root.currentLevel].reward.title.titleColor.color;
            rewardCounter++;
        }

        for (int i = rewardCounter; i < rewardTexts.Count; i++)
        {
            rewardTexts[i].text = string.Empty;
        }

        // Below the required score the button is disabled. At or above it, the button is enabled
        // only if the tier is not collected; otherwise it keeps whatever state it already had.
        if (currentScore < necessaryScore)
        {
            collectButton.interactable = false;
        }
        else if (currentScore >= necessaryScore)
        {
            if (!root.achievements[root.currentLevel].collected)
            {
                collectButton.interactable = true;
            }
        }
    }

    public void RootCompleted()
    {
        completedImage.gameObject.SetActive(true);
        collectButton.interactable = false;
        currentScoreText.text = string.Empty;
        requiredScoreText.text = string.Empty;
    }

    /// <summary>
    /// CollectReward must run before currentLevel is incremented, because it reads the tier at that
    /// level. The required score is subtracted, not zeroed, so any surplus carries over: a score of
    /// 7 against 5 leaves 2 toward the next tier.
    /// </summary>
    public void OnRewardCollected()
    {
        CollectReward();

        root.achievements[root.currentLevel].collected = true;
        root.currentScore -= root.achievements[root.currentLevel].necessaryScore;
        root.currentLevel++;

        // The redraw below also reaches RootCompleted when no tier is left.
        if (root.currentLevel >= root.achievements.Count)
        {
            RootCompleted();
        }

        onRewardCollected.Raise();
        
        SetAchievementDisplayer();
    }

    private void CollectReward()
    {
        for (int i = 0; i < root.achievements[root.currentLevel].reward.countableRewards.Count; i++)
        {
            onCountableGained.Raise(root.achievements[root.currentLevel].reward.countableRewards[i]);
        }

        for (int i = 0; i < root.achievements[root.currentLevel].reward.skins.Count; i++)
        {
            onSkinGained.Raise(root.achievements[root.currentLevel].reward.skins[i]);
        }

        if (root.achievements[root.currentLevel].reward.title != null)
        {
            onTitleGained.Raise(root.achievements[root.currentLevel].reward.title);
        }
    }
}
