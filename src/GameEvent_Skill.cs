/*
 * Event asset carrying a Skill: each instance gets its own empty listener list, and Raise hands
 * the item to each listener in order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/Events/Skill")]
public class GameEvent_Skill : GameEvent<Skill>
{

    public GameEvent_Skill()
    {
        listeners = new List<GameEventListener<Skill>>();
    }

    public override void Raise(Skill item)
    {
        for (int i = 0; i < listeners.Count; i++)
            listeners[i].OnEventRaised(item);
    }
}

[Serializable] public class UnityEvent_Skill : UnityEngine.Events.UnityEvent<Skill> { };
