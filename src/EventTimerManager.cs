/*
 * Counts down pending EventTimer callbacks in frame time. NewTimeBasedEvent queues an entry with a
 * delay, and Update adds Time.deltaTime to each entry. An entry whose timer reaches its delay
 * calls its source's UpdateTimer and is removed. GetTimer reports the elapsed time of a source's
 * first entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventTimerManager : MonoBehaviour
{
    public List<TimeBasedEvent> timeBasedEvents;

    /// <summary>
    /// The list is created here, so NewTimeBasedEvent needs this Awake to have run first.
    /// </summary>
    private void Awake() {
        timeBasedEvents = new List<TimeBasedEvent>();
    }

    public void NewTimeBasedEvent(EventTimer source, float afterTime)
    {
        timeBasedEvents.Add(new TimeBasedEvent(source, afterTime));
    }

    private void Update() {
        for(int i=0;i<timeBasedEvents.Count;i++)
        {
            timeBasedEvents[i].timer += Time.deltaTime;
            if(timeBasedEvents[i].timer >= timeBasedEvents[i].afterTime)
            {
                timeBasedEvents[i].source.UpdateTimer();
                timeBasedEvents.RemoveAt(i);
                // Steps back after RemoveAt, so the entry shifted into slot i is still checked
                // this frame.
                i--;
            }
        }
    }

    /// <summary>
    /// Returns the elapsed seconds of the first entry matching source; with no match it logs an
    /// error and returns 0.
    /// </summary>
    public float GetTimer(MonoBehaviour source)
    {
        for(int i=0;i<timeBasedEvents.Count;i++)
        {
            if(timeBasedEvents[i].source == source)
            {
                return timeBasedEvents[i].timer;
            }
        }

        Debug.Log("<color=red>HATA: EventTimerManager.GetTimer() - Istenilen timer bulunamadi</color>");
        return 0;
    }
}

[System.Serializable]
public class TimeBasedEvent
{
    public EventTimer source;
    public float afterTime;
    public float timer;

    public TimeBasedEvent(EventTimer source, float afterTime)
    {
        this.source = source;
        this.afterTime = afterTime;
        this.timer = 0;
    }
}
