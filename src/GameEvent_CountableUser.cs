/*
 * Event asset carrying a CountableUser: each instance gets its own empty listener list, and Raise
 * hands the item to each registered listener in order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/Events/CountableUser")]
public class GameEvent_CountableUser : GameEvent<CountableUser>
{

    public GameEvent_CountableUser()
    {
        listeners = new List<GameEventListener<CountableUser>>();
    }

    public override void Raise(CountableUser item)
    {
        for (int i = 0; i < listeners.Count; i++)
            listeners[i].OnEventRaised(item);
    }
}

[Serializable] public class UnityEvent_CountableUser : UnityEngine.Events.UnityEvent<CountableUser> { };
