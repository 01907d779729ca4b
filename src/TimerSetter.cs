using UnityEngine;
using TMPro;

/// <summary>
/// Counts the displayed time down in whole one-second steps, using Invoke.
/// </summary>
public class TimerSetter : MonoBehaviour
{
  public TextMeshProUGUI timerText;
  private bool gameEnded;
  private float time;
  public void OnTimerStarted(float time)
  {
    gameEnded = false;
    timerText.text = time.ToString();
    this.time = time;
    // The first tick happens one second after the start value is shown; a tick still pending
    // from an earlier start is dropped.
    CancelInvoke("DecreaseTimer");
    Invoke("DecreaseTimer", 1f);
  }

  public void DecreaseTimer()
  {
    time -= 1f;
    timerText.text = time.ToString();
    // The final value is still shown, and GameEnd stops only the ticks that follow.
    if(time > 0f && !gameEnded)
    {
      Invoke("DecreaseTimer", 1f);
    }
  }

  public void GameEnd()
  {
    gameEnded = true;
  }
}
