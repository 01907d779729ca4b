/*
 * One scheduled event, whose time is seconds from the timer's start, not from the previous event.
 */
using System;

[Serializable]
public class TimerEvents
{
    public float time;
    public GameEvent gameEvent;
}
