/*
 * Event asset carrying an IntVariable: each instance gets its own empty listener list, and Raise
 * hands the item to each registered listener in order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/Events/IntVariable")]
public class GameEvent_IntVariable : GameEvent<IntVariable>
{

    public GameEvent_IntVariable()
    {
        listeners = new List<GameEventListener<IntVariable>>();
    }

    public override void Raise(IntVariable item)
    {
        for (int i = 0; i < listeners.Count; i++)
            listeners[i].OnEventRaised(item);
    }
}

[Serializable] public class UnityEvent_IntVariable : UnityEngine.Events.UnityEvent<IntVariable> { };
