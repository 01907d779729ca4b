/*
 * Forwards each StringVariable raised by Event to Response; the registration runs from OnEnable to
 * OnDisable.
 */
using UnityEngine;

[System.Serializable]
public class GameEventListener_StringVariable : GameEventListener<StringVariable>
{
    public GameEvent_StringVariable Event;
    public UnityEvent_StringVariable Response;
    public GameEventListener_StringVariable(){}

    protected override void OnEnable()  { Event.RegisterListener(this);    }
    protected override void OnDisable() { Event.UnregisterListener(this);   }
    /// <summary>
    /// The payload reaches Response's callbacks unchanged.
    /// </summary>
    public override void OnEventRaised(StringVariable item) { Response.Invoke(item);   }
}
