/*
 * Runs the dice wheel. SetDice fills the displayer cells and totals their gainChance. OpenDice
 * picks the prize by a weighted roll and schedules an automatic stop. RunAnimation starts a
 * coroutine that lights the cells in turn, speeding up until stopped and slowing down afterwards,
 * then ends on the prize cell and awards the prize through the skin or countable event. SetDice
 * must run first, and the displayers must not outnumber skins plus countables.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class DiceSetter : MonoBehaviour
{
    public GameEvent_Skin onSkinGained;
    public GameEvent_Countable onCountableGained;

    public Button startButton;
    public Button stopButton;
    public Button collectButton;

    [ReadOnly] public List<DiceItem_Countable> countables;
    [ReadOnly] public List<DiceItem_Skin> skins;
    public List<DiceItemDisplayer> displayers;
    float totalRate;

    float rand;
    float chanceCounter;

    [ReadOnly] public Skin gainedSkin;
    [ReadOnly] public Countable gainedCountable;


    int displayerIndex;
    bool stopped;

    [Header("Wheel Settings")]
    public Color brightColor;
    public float stopByselfTime;
    public float brightTime;
    public float waitTime;
    public float long_brightTime;
    public float long_waitTime;
    public int reachMax_brightTime_Turn;
    public int reachMax_waitTime_Turn;
    public int stopAfterIteration_min;
    public int stopAfterIteration_max;
    int necessaryIterationToStop;
    int index;
    int afterStopCounter;
    float current_brightTime;
    float current_waitTime;
    float changeAmount_brightTime;
    float changeAmount_waitTime;

    public void SetDice(List<DiceItem_Countable> countables,List<DiceItem_Skin> skins)
    {
        this.countables = countables;
        this.skins = skins;

        totalRate = 0;

        // Cell i shows skins[i] while i < skins.Count, and otherwise countables[i - skins.Count].
        // OpenDice uses the same order, so a displayer index is also a prize index.
        for (int i = 0; i < displayers.Count; i++)
        {
            if(i < skins.Count)
            {
                displayers[i].SetSkin(skins[i]);
                totalRate += skins[i].gainChance;
            }
            else
            {
                displayers[i].SetCountable(countables[i - skins.Count]);
                totalRate += countables[i - skins.Count].gainChance;
            }
        }
    }

    public void OpenDice()
    {
        // Example: gain chances 2, 1 and 1 give totalRate 4. A roll of 2.5 is not below 2 at cell
        // 0 but is below 3 at cell 1, so cell 1 is picked. If no sum exceeds the roll,
        // displayerIndex stays -1 and both gained fields stay null.
        rand = Random.Range(0, totalRate);
        chanceCounter = 0;
        displayerIndex = -1;

        gainedSkin = null;
        gainedCountable = null;

        for (int i = 0; i < displayers.Count; i++)
        {
            if (i < skins.Count)
            {
                chanceCounter += skins[i].gainChance;
                if (rand < chanceCounter)
                {
                    gainedSkin = skins[i].skin;
                    displayerIndex = i;
                    break;
                }
            }
            else
            {
                chanceCounter += countables[i - skins.Count].gainChance;
                if (rand < chanceCounter)
                {
                    gainedCountable = countables[i - skins.Count].countable;
                    displayerIndex = i;
                    break;
                }
            }
        }

        // The wheel stops by itself after stopByselfTime unless StopButton stops it first. Both
        // routes cancel this pending call.
        Invoke("StopAnimating", stopByselfTime);
    }

    public void StopAnimating()
    {
        CancelInvoke("StopAnimating");
        stopButton.gameObject.SetActive(false);

        // The stopped flag means a second call, from either the button or the timer, only hides
        // the stop button again.
        if (!stopped)
        {
            // The number of extra turns grows with the speed at the moment of stopping. At full
            // speed current_waitTime equals waitTime, t is 1 and the result is
            // stopAfterIteration_max; at the start t is 0 and the result is the minimum. Example:
            // long wait 0.5, wait 0.1 and current 0.3 give t = 0.2/0.4 = 0.5, halfway between min
            // and max.
            necessaryIterationToStop = (int)Mathf.Lerp(stopAfterIteration_min, stopAfterIteration_max, (long_waitTime - current_waitTime) / (long_waitTime - waitTime));
            stopped = true;
        }
    }

    public void RunAnimation()
    {
        stopped = false;
        StartCoroutine(DiceAnimator());
    }

    public void StopButton()
    {
        CancelInvoke("StopAnimating");
        StopAnimating();
    }

    IEnumerator DiceAnimator()
    {
        index = 0;
        afterStopCounter = 0;

        // Each step is sized so that the times move between the long and short values in the given
        // number of turns. Example: long bright 0.6, bright 0.1 and 5 turns give 0.1 per turn.
        changeAmount_brightTime = (long_brightTime - brightTime) / reachMax_brightTime_Turn;
        changeAmount_waitTime = (long_waitTime - waitTime) / reachMax_waitTime_Turn;

        // The wheel starts at its slowest, using the long bright and wait times.
        current_brightTime = long_brightTime;
        current_waitTime = long_waitTime;

        while (true)
        {
            // Before the stop, and for necessaryIterationToStop turns after it, every cell just
            // flashes for the current bright time.
            if (!stopped || afterStopCounter < necessaryIterationToStop) {
                displayers[index].Bright(brightColor, current_brightTime);
            } else {
                // After the extra turns the wheel ends only on the prize cell (any cell when no prize
                // was drawn) and only once it has slowed back to the longest highlight time;
                // otherwise it keeps circling.
                if(index == displayerIndex || displayerIndex == -1)
                {
                    if(current_brightTime >= long_brightTime)
                    {
                        // The final cell stays lit, because this Bright overload schedules no
                        // Dark.
                        displayers[index].Bright(brightColor);
                        break;
                    }
                    else
                    {
                        displayers[index].Bright(brightColor, current_brightTime);
                    }
                }
                else
                {
                    displayers[index].Bright(brightColor, current_brightTime);
                }
            }

            index++;
            if(index == displayers.Count)
            {
                index = 0;
            }


            // While running, the times shrink toward brightTime and waitTime. After the stop they
            // grow back toward the long values, which the end condition above waits for.
            if (!stopped)
            {
                if(current_brightTime > brightTime)
                {
                    current_brightTime -= changeAmount_brightTime;
                }

                if(current_waitTime > waitTime)
                {
                    current_waitTime -= changeAmount_waitTime;
                }
            }
            else
            {
                // Counts the turns taken after the stop, compared above with
                // necessaryIterationToStop.
                afterStopCounter++;

                if(current_brightTime < long_brightTime)
                {
                    current_brightTime += changeAmount_brightTime;
                }
                if(current_waitTime < long_waitTime)
                {
                    current_waitTime += changeAmount_waitTime;
                }
            }

            // The gap between cells is current_waitTime, so the wheel visibly speeds up and then
            // slows down.
            yield return new WaitForSeconds(current_waitTime);
        }

        collectButton.gameObject.SetActive(true);
        GainReward();
    }

    public void GainReward()
    {
        // OpenDice sets at most one of gainedSkin and gainedCountable, and neither when the roll
        // matched no cell.
        if(gainedSkin != null)
        {
            onSkinGained.Raise(gainedSkin);
        }
        else if(gainedCountable != null)
        {
            onCountableGained.Raise(gainedCountable);
        }
        else
        {
            Debug.Log("ERROR: DiceSetter.GainReward()");
        }
    }
}
