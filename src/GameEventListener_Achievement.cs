/*
 * Serializable listener for Achievement events. It registers with its GameEvent asset when enabled
 * and unregisters when disabled. Each raised item is forwarded to its UnityEvent response.
 */
using UnityEngine;

[System.Serializable]
public class GameEventListener_Achievement : GameEventListener<Achievement>
{
    public GameEvent_Achievement Event;
    public UnityEvent_Achievement Response;
    public GameEventListener_Achievement(){}

    protected override void OnEnable()  { Event.RegisterListener(this);    }
    protected override void OnDisable() { Event.UnregisterListener(this);   }
    public override void OnEventRaised(Achievement item) { Response.Invoke(item);   }
}
