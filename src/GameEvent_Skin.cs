/*
 * Asset that broadcasts a Skin to registered listeners. The constructor creates the list, and
 * Raise calls each listener in list order.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/Events/Skin")]
public class GameEvent_Skin : GameEvent<Skin> {
    public GameEvent_Skin(){
        listeners = new List<GameEventListener<Skin>>();
    }
    public override void Raise(Skin item)  {
        for(int i = 0; i < listeners.Count; i++)
            listeners[i].OnEventRaised(item);
    }
}
