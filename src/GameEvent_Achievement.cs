/*
 * Asset that broadcasts an Achievement to registered listeners. The constructor creates the list,
 * and Raise calls each listener in list order.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/Events/Achievement")]
public class GameEvent_Achievement : GameEvent<Achievement> {
    public GameEvent_Achievement(){
        listeners = new List<GameEventListener<Achievement>>();
    }
    public override void Raise(Achievement item)  {
        for(int i = 0; i < listeners.Count; i++)
            listeners[i].OnEventRaised(item);
    }
}
