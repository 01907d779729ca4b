/*
 * Hands each TwoObject raised by Event to Response, registering on enable and unregistering on
 * disable.
 */
using UnityEngine;

[System.Serializable]
public class GameEventListener_TwoObject : GameEventListener<TwoObject>
{
    public GameEvent_TwoObject Event;
    public UnityEvent_TwoObject Response;
    public GameEventListener_TwoObject(){}

    /// <summary>
    /// Throws if Event is unassigned when the component enables.
    /// </summary>
    protected override void OnEnable()  { Event.RegisterListener(this);    }
    protected override void OnDisable() { Event.UnregisterListener(this);   }
    public override void OnEventRaised(TwoObject item) { Response.Invoke(item);   }
}
