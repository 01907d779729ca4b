/*
 * Event asset carrying a Title: each instance gets its own empty listener list, and Raise hands
 * the item to each listener in order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/Events/Title")]
public class GameEvent_Title : GameEvent<Title>
{

    public GameEvent_Title()
    {
        listeners = new List<GameEventListener<Title>>();
    }

    public override void Raise(Title item)
    {
        for (int i = 0; i < listeners.Count; i++)
            listeners[i].OnEventRaised(item);
    }
}

[Serializable] public class UnityEvent_Title : UnityEngine.Events.UnityEvent<Title> { };
