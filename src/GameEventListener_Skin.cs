/*
 * Serializable listener for Skin events. It registers with its GameEvent asset when enabled,
 * unregisters when disabled, and forwards each raised item to its UnityEvent response.
 */
using UnityEngine;

[System.Serializable]
public class GameEventListener_Skin : GameEventListener<Skin>
{
    public GameEvent_Skin Event;
    public UnityEvent_Skin Response;
    public GameEventListener_Skin(){}

    protected override void OnEnable()  { Event.RegisterListener(this);    }
    protected override void OnDisable() { Event.UnregisterListener(this);   }
    public override void OnEventRaised(Skin item) { Response.Invoke(item);   }
}
