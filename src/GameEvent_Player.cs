/*
 * Event asset carrying a Player: each instance gets its own empty listener list, and Raise hands
 * the item to each registered listener in order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/Events/Player")]
public class GameEvent_Player : GameEvent<Player>
{

    public GameEvent_Player()
    {
        listeners = new List<GameEventListener<Player>>();
    }

    public override void Raise(Player item)
    {
        for (int i = 0; i < listeners.Count; i++)
            listeners[i].OnEventRaised(item);
    }
}

[Serializable] public class UnityEvent_Player : UnityEngine.Events.UnityEvent<Player> { };
