/*
 * Event asset carrying a StringVariable: each instance gets its own empty listener list, and Raise
 * hands the item to each registered listener in order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/Events/StringVariable")]
public class GameEvent_StringVariable : GameEvent<StringVariable>
{

    public GameEvent_StringVariable()
    {
        listeners = new List<GameEventListener<StringVariable>>();
    }

    public override void Raise(StringVariable item)
    {
        for (int i = 0; i < listeners.Count; i++)
            listeners[i].OnEventRaised(item);
    }
}

[Serializable] public class UnityEvent_StringVariable : UnityEngine.Events.UnityEvent<StringVariable> { };
