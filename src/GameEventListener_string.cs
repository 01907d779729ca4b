/*
 * Forwards each string raised by Event to Response, keeping registered only between enable and
 * disable.
 */
using UnityEngine;

[System.Serializable]
public class GameEventListener_string : GameEventListener<string>
{
    public GameEvent_string Event;
    public UnityEvent_string Response;
    public GameEventListener_string(){}

    /// <summary>
    /// Event must be assigned before this runs.
    /// </summary>
    protected override void OnEnable()  { Event.RegisterListener(this);    }
    protected override void OnDisable() { Event.UnregisterListener(this);   }
    public override void OnEventRaised(string item) { Response.Invoke(item);   }
}
