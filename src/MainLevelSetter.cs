/*
 * Drives the player level and its experience bar: the level is stored in PlayerPrefs, experience
 * is the inventory countable of type expType, and data.levelPoints gives the experience needed at
 * each level, indexed by level minus one. OnLogin loads both and draws the bar. CheckExpAmounts
 * animates the bar toward the stored experience and, on reaching the threshold, levels up through
 * GainExpAnimation, which calls CheckExpAmounts again so surplus experience can cascade into
 * further levels. ExpGainSetter can hold a level-up back, in which case experience is capped at
 * the threshold.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

[System.Serializable]
public class MainLevelSetter : MonoBehaviour
{
    public ExpGainSetter expGainSetter;
    public StringVariable playerCurrentLevelExtension;

    public GameEvent onCountableChanged;
    public GameEvent onLevelUp;

    public Inventory inventory;

    public StringVariable expType;
    /// <summary>
    /// Counts from 1 and must stay between 1 and data.levelPoints.Count, since levelPoints is read
    /// at currentLevel - 1.
    /// </summary>
    public IntVariable currentLevel;
    /// <summary>
    /// Experience the bar currently shows, which can lag behind the countable's count until an
    /// animation finishes.
    /// </summary>
    public IntVariable mainExp;
    public LevelData data;
    public int defaultLevel;
    public float maxExpThreshold;
    public float minExpThreshold;
    public TextMeshProUGUI currentLevelText;
    public RectTransform fillerImage;

    private bool expCountableExists;
    private CountableUser expCountable;
    private float coefValue;
    private float lerp;
    private float value;
    private int count;

    private void Awake() {
        expCountableExists = false;
    }


    public void OnFirstLogin() {
        PlayerPrefs.SetInt(playerCurrentLevelExtension.value, defaultLevel);
    }

    public void OnLogin() {
        currentLevel.value = PlayerPrefs.GetInt(playerCurrentLevelExtension.value, defaultLevel);
        expCountable = FindExpCountable();
        // With no experience countable in the inventory the bar starts empty.
        if (expCountable == null) {
            mainExp.value = 0;
            expCountableExists = false;
        }
        else {
            expCountableExists = true;
            mainExp.value = expCountable.count;
        }
        SetPlayerLevelUI();
    }

    public void SetPlayerLevelUI() {
        fillerImage.anchoredPosition = new Vector2(0, CalculateImagePosition(mainExp, data.levelPoints[currentLevel.value - 1]));
        currentLevelText.text = "Level " + currentLevel.value.ToString();
    }

    public void CheckExpAmounts() {
        expCountable = FindExpCountable();

        if (expCountable != null) {
            // Only animates forward: if the bar shows more than the countable holds, nothing
            // happens.
            if (mainExp.value <= expCountable.count) {
                // Example: threshold 100 and bar at 40; a count of 130 animates 40 to 100 and then
                // levels up, while a count of 70 animates 40 to 70 with no level-up.
                if (expCountable.count >= data.levelPoints[currentLevel.value - 1]) {
                    StartCoroutine(GainExpAnimation(true, mainExp.value, data.levelPoints[currentLevel.value - 1], data.levelPoints[currentLevel.value - 1]));
                }
                else {
                    StartCoroutine(GainExpAnimation(false, mainExp.value, expCountable.count, data.levelPoints[currentLevel.value - 1]));
                }
            }
        }
    }

    public CountableUser FindExpCountable() {
        for (int i = 0; i < inventory.countables.Count; i++) {
            if (inventory.countables[i].collectableType == expType) {
                return inventory.countables[i];
            }
        }
        return null;
    }

    private float CalculateImagePosition(float currentValue, float maxValue) {
        // Maps the fill ratio linearly between the two thresholds, for example min -200, max 0 and
        // 30 of 60 gives -100.
        coefValue = currentValue / maxValue;
        return (maxExpThreshold - minExpThreshold) * coefValue + minExpThreshold;
    }

    public IEnumerator GainExpAnimation(bool levelUp, int firstValue, int aimValue, int maxValue) {
        lerp = 0;
        while (true) {
            // lerp reaches 1 once deltaTime has summed to two seconds.
            lerp += Time.deltaTime / 2;
            value = Mathf.Lerp(firstValue, aimValue, lerp);
            fillerImage.anchoredPosition = new Vector2(0, CalculateImagePosition(value, maxValue));

            // Mathf.Lerp clamps lerp to 1, so the last step draws exactly aimValue.
            if (lerp >= 1f) {
                mainExp.value = aimValue;
                break;
            }
            yield return new WaitForFixedUpdate();
        }

        if (levelUp) {
            // A gate in ExpGainSetter that is not passed, or being at the last level, keeps the
            // level and caps experience at the threshold.
            if (!expGainSetter.CheckPassLevel()) {
                KeepLevelMaxPoint();
            }
            else if (data.levelPoints.Count == currentLevel.value) {
                KeepLevelMaxPoint();
            }
            else {
                fillerImage.anchoredPosition = new Vector2(0, minExpThreshold);
                // Surplus carries over: 130 experience at a 100 threshold leaves 30 for the next
                // level.
                expCountable.count -= data.levelPoints[currentLevel.value - 1];
                currentLevel.value++;
                mainExp.value = 0;
                currentLevelText.text = "Level: " + currentLevel.value.ToString();
                PlayerPrefs.SetInt(playerCurrentLevelExtension, currentLevel.value);
                onCountableChanged.Raise();
                onLevelUp.Raise();

                // Re-checks against the new level's threshold, animating from 0 and chaining
                // further level-ups while the surplus still suffices.
                CheckExpAmounts();
            }
        }
    }

    /// <summary>
    /// Drops experience above the current threshold, so the bar stays full until the level may be
    /// passed.
    /// </summary>
    private void KeepLevelMaxPoint() {
        expCountable.count = data.levelPoints[currentLevel.value - 1];
        mainExp.value = expCountable.count;
        onCountableChanged.Raise();
    }
}
