/*
 * Event asset carrying a TwoObject, plus the pair type itself, which holds a source object and
 * another object. Raise hands the pair to each listener in order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/Events/TwoObject")]
public class GameEvent_TwoObject : GameEvent<TwoObject>
{

    public GameEvent_TwoObject()
    {
        listeners = new List<GameEventListener<TwoObject>>();
    }

    public override void Raise(TwoObject item)
    {
        for (int i = 0; i < listeners.Count; i++)
            listeners[i].OnEventRaised(item);
    }
}

[Serializable]
public class TwoObject
{
    public GameObject source;
    public GameObject otherObject;

    public TwoObject()
    {
    }

    public TwoObject(GameObject source, GameObject otherObject)
    {
        this.source = source;
        this.otherObject = otherObject;
    }

    /// <summary>
    /// Overwrites both fields and returns the same instance, so one pair can be refilled and passed
    /// inline, as Player.Die does.
    /// </summary>
    public TwoObject SetTwoObject(GameObject source, GameObject otherObject)
    {
        this.source = source;
        this.otherObject = otherObject;
        return this;
    }
};

[Serializable] public class UnityEvent_TwoObject : UnityEngine.Events.UnityEvent<TwoObject> { };
