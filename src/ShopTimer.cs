/*
 * Runs a periodic shop refresh. The period is shopRefreshTime in seconds, and refreshShopPage is
 * raised on each refresh. OnLogin and OnRefreshTimeChanged set the period. CheckRefresh computes
 * the time left from the last refresh time and refreshes once it reaches zero. RefreshPage stores
 * the new refresh time in memory and in PlayerPrefs.
 */
using System;
using UnityEngine;

public class ShopTimer : MonoBehaviour
{
    public FloatVariable shopRefreshTime;

    public string previousRefreshTime;
    public DateTime previousRefresh_DateTime;

    public GameEvent refreshShopPage;
    private TimeSpan shopRefreshTimeSpan;
    private TimeSpan timerSpan;

    private int hours;
    private int minutes;
    private int seconds;

    private DateTime currentTime;
    private int minuteDif;
    private int secondDif;

    private TimeSpan dif;

    public void OnRefreshTimeChanged(FloatVariable newRefreshTime)
    {
        shopRefreshTime = newRefreshTime;
        // The cast drops fractions, so 90.7 becomes 90 seconds.
        shopRefreshTimeSpan = new TimeSpan(0, 0, (int) shopRefreshTime.value);

        CheckRefresh();
    }

    public void OnLogin()
    {
        // previous refresh datetime is cleared from the player prefs
        PlayerPrefs.SetString("previousRefreshTime", string.Empty);

        // For example, 3725 seconds splits into 1 hour, 2 minutes and 5 seconds.
        hours = (int) shopRefreshTime.value / 3600;
        minutes = (int) shopRefreshTime.value % 3600 / 60;
        seconds = (int) shopRefreshTime.value % 60;
        Debug.Log("hours: " + hours + " minutes: " + minutes + " seconds: " + seconds);
        shopRefreshTimeSpan = new TimeSpan(hours, minutes, seconds);

        previousRefreshTime = PlayerPrefs.GetString("previousRefreshTime", string.Empty);

        RefreshPage();
    }

    public void CheckRefresh()
    {
        currentTime = DateTime.Now;

        // The time left is the period minus the time elapsed. A one-hour period with 45 minutes
        // elapsed leaves 15 minutes. Before any refresh, previousRefresh_DateTime holds its
        // default value, so the result is negative and a refresh follows.
        timerSpan = shopRefreshTimeSpan.Subtract(currentTime.Subtract(previousRefresh_DateTime));

        if (timerSpan <= TimeSpan.Zero)
        {
            RefreshPage();
        }
    }

    /// <summary>
    /// Returns the value from the last check or refresh, not a live count.
    /// </summary>
    public TimeSpan GetRefreshTimerSpan()
    {
        return timerSpan;
    }

    public void RefreshPage()
    {
        // Sets the new start time, so the time left is the full period; it is not checked again
        // here, so a period of zero refreshes once and does not repeat.
        previousRefresh_DateTime = DateTime.Now;
        previousRefreshTime = previousRefresh_DateTime.ToString();
        PlayerPrefs.SetString("previousRefreshTime", previousRefreshTime);
        
        timerSpan = shopRefreshTimeSpan;

        refreshShopPage.Raise();
    }
}
