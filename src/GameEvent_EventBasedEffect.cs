/*
 * Event asset carrying an EventBasedEffect: each instance gets its own empty listener list, and
 * Raise hands the item to each registered listener in order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/Events/EventBasedEffect")]
public class GameEvent_EventBasedEffect : GameEvent<EventBasedEffect>
{

    public GameEvent_EventBasedEffect()
    {
        listeners = new List<GameEventListener<EventBasedEffect>>();
    }

    public override void Raise(EventBasedEffect item)
    {
        for (int i = 0; i < listeners.Count; i++)
            listeners[i].OnEventRaised(item);
    }
}

[Serializable] public class UnityEvent_EventBasedEffect : UnityEngine.Events.UnityEvent<EventBasedEffect> { };
