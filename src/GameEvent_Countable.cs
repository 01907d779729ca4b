/*
 * Asset that broadcasts a Countable to registered listeners. The constructor creates the list, and
 * Raise calls each listener in list order.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/Events/Countable")]
public class GameEvent_Countable : GameEvent<Countable> {
    public GameEvent_Countable(){
        listeners = new List<GameEventListener<Countable>>();
    }
    public override void Raise(Countable item)  {
        for(int i = 0; i < listeners.Count; i++)
            listeners[i].OnEventRaised(item);
    }
}
