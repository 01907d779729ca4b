/*
 * Hands each IntVariable raised by Event to Response, holding the registration only while enabled.
 */
using UnityEngine;

[System.Serializable]
public class GameEventListener_IntVariable : GameEventListener<IntVariable>
{
    public GameEvent_IntVariable Event;
    public UnityEvent_IntVariable Response;
    public GameEventListener_IntVariable(){}

    /// <summary>
    /// Without an assigned Event, enabling this component throws.
    /// </summary>
    protected override void OnEnable()  { Event.RegisterListener(this);    }
    protected override void OnDisable() { Event.UnregisterListener(this);   }
    public override void OnEventRaised(IntVariable item) { Response.Invoke(item);   }
}
