using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Generic base of the payload events; each subclass creates its own listener list and raises it.
/// </summary>
public abstract class GameEvent<T> : ScriptableObject
{
    protected List<GameEventListener<T>> listeners;

    public abstract void Raise(T item);

    public virtual void RegisterListener(GameEventListener<T> listener)
    {
        listeners.Add(listener);
    }

    public virtual void UnregisterListener(GameEventListener<T> listener)
    {
        listeners.Remove(listener);
    }
}
