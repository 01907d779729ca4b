/*
 * Serializable listener for Countable events. It registers with its GameEvent asset when enabled
 * and unregisters when disabled. Each raised item is forwarded to its UnityEvent response.
 */
using UnityEngine;

[System.Serializable]
public class GameEventListener_Countable : GameEventListener<Countable>
{
    public GameEvent_Countable Event;
    public UnityEvent_Countable Response;
    public GameEventListener_Countable(){}

    protected override void OnEnable()  { Event.RegisterListener(this);    }
    protected override void OnDisable() { Event.UnregisterListener(this);   }
    public override void OnEventRaised(Countable item) { Response.Invoke(item);   }
}
