/*
 * Relays each Skill raised by Event to Response for as long as this listener stays enabled.
 */
using UnityEngine;

[System.Serializable]
public class GameEventListener_Skill : GameEventListener<Skill>
{
    public GameEvent_Skill Event;
    public UnityEvent_Skill Response;
    public GameEventListener_Skill(){}

    /// <summary>
    /// Event must be set before enabling.
    /// </summary>
    protected override void OnEnable()  { Event.RegisterListener(this);    }
    protected override void OnDisable() { Event.UnregisterListener(this);   }
    public override void OnEventRaised(Skill item) { Response.Invoke(item);   }
}
