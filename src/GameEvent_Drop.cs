/*
 * Event asset carrying a Drop: each instance gets its own empty listener list, and Raise hands the
 * item to each listener in order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/Events/Drop")]
public class GameEvent_Drop : GameEvent<Drop>
{

    public GameEvent_Drop()
    {
        listeners = new List<GameEventListener<Drop>>();
    }

    public override void Raise(Drop item)
    {
        for (int i = 0; i < listeners.Count; i++)
            listeners[i].OnEventRaised(item);
    }
}

[Serializable] public class UnityEvent_Drop : UnityEngine.Events.UnityEvent<Drop> { };
