/*
 * Relays each float that Event raises to Response while this listener remains enabled.
 */
using UnityEngine;

[System.Serializable]
public class GameEventListener_float : GameEventListener<float>
{
    public GameEvent_float Event;
    public UnityEvent_float Response;
    public GameEventListener_float(){}

    protected override void OnEnable()  { Event.RegisterListener(this);    }
    /// <summary>
    /// Drops this listener from Event's list, matching OnEnable.
    /// </summary>
    protected override void OnDisable() { Event.UnregisterListener(this);   }
    public override void OnEventRaised(float item) { Response.Invoke(item);   }
}
