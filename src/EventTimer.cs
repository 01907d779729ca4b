/*
 * Keeps a cooldown across sessions by saving its start time to PlayerPrefs under a key built from
 * searchKey. Initialize reads the saved start and raises either onCooldownFinished or
 * onStillCooldown. For a cooldown still running, it also reports the remaining seconds through
 * EOnStartTimer, which Awake wires to the EventTimerManager. StartCooldown saves a new start time,
 * while UpdateTimer and GetCooldownTimer compute the time left and raise onCooldownFinished once
 * it reaches zero.
 */
using System;
using UnityEngine;
using TimeSpanUtils;

public class EventTimer : MonoBehaviour
{
    public delegate void DOnStartTimer(EventTimer source, float afterTime);
    public event DOnStartTimer EOnStartTimer;
    public GameEvent onCooldownFinished, onStillCooldown, onCooldownStarted;
    public string searchKey;
    private string previousStartTime;
    public float cooldownTime;

    public EventTimerManager eventTimerManager;

    TimeSpan cooldownTime_timeSpan;
    string startTime_string;
    DateTime startTime_dateTime;
    TimeSpan timerSpan;

    /// <summary>
    /// searchKey and cooldownTime are read only here, so later changes don't alter the key or the
    /// TimeSpan used by Initialize and UpdateTimer.
    /// </summary>
    private void Awake() {
        previousStartTime = "previous" + searchKey + "StartTime";
        cooldownTime_timeSpan = TimeSpanUtils.Converters.FloatToTimeSpan(cooldownTime);

        if(eventTimerManager != null)
        {
            EOnStartTimer += eventTimerManager.NewTimeBasedEvent;
        }
    }

    public void Initialize()
    {
        startTime_string = PlayerPrefs.GetString(previousStartTime);

        // PlayerPrefs.GetString returns an empty string for a missing key. No saved start means no
        // cooldown was ever begun, so it counts as finished.
        if(startTime_string == String.Empty)
        {
            if(onCooldownFinished != null)
            {
                onCooldownFinished.Raise();
            }
            return;
        }

        // StartCooldown writes the round-trip form, which parses under any culture; a time written
        // in the culture's own form parses only under that culture.
        startTime_dateTime = DateTime.Parse(startTime_string);

        // Example: with a cooldown TimeSpan of 60 seconds saved 45 seconds ago, timerSpan is 45
        // seconds and the else branch reports 15 seconds remaining.
        timerSpan = DateTime.Now - startTime_dateTime;

        if(timerSpan >= cooldownTime_timeSpan)
        {
            if(onCooldownFinished != null)
            {
                onCooldownFinished.Raise();
            }
        }
        else
        {
            if(onStillCooldown != null)
            {
                onStillCooldown.Raise();
            }
            if(EOnStartTimer != null)
            {
                EOnStartTimer(this, (float)(cooldownTime_timeSpan - timerSpan).TotalSeconds);
            }
        }
    }

    public void StartCooldown()
    {
        startTime_dateTime = DateTime.Now;
        startTime_string = startTime_dateTime.ToString("o");

        PlayerPrefs.SetString(previousStartTime, startTime_string);
        
        if(onCooldownStarted != null)
        {
            onCooldownStarted.Raise();
        }
        if(EOnStartTimer != null)
        {
            // Passes the raw cooldownTime float as the delay, not the converted TimeSpan.
            EOnStartTimer(this, cooldownTime);
        }
    }

    public void CooldownFinished()
    {
        if(onCooldownFinished != null)
        {
            onCooldownFinished.Raise();
        }
    }

    public void UpdateTimer()
    {
        // Remaining time is the cooldown minus the time elapsed since startTime_dateTime; zero or
        // less means done.
        timerSpan = cooldownTime_timeSpan.Subtract(DateTime.Now.Subtract(startTime_dateTime));

        if(timerSpan <= TimeSpan.Zero)
        {
            CooldownFinished();
            // Recomputed after the event so timerSpan reflects the clock after handlers ran; it
            // stays at or below zero.
            timerSpan = cooldownTime_timeSpan.Subtract(DateTime.Now.Subtract(startTime_dateTime));
        }
    }

    /// <summary>
    /// Refreshes before returning, so each call raises onCooldownFinished again while the cooldown
    /// remains elapsed.
    /// </summary>
    public TimeSpan GetCooldownTimer()
    {
        UpdateTimer();
        return timerSpan;
    }
}
