/*
 * Components that fire an inspector-wired UnityEvent on Raise, either with no argument or passing
 * one typed item.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class EventRaiser : MonoBehaviour
{
    public UnityEvent Event;

    public void Raise()
    {
        Event.Invoke();
    }
}

[Serializable]
public class EventRaiser<T> : MonoBehaviour
{
    public UnityEvent<T> Event;

    public virtual void Raise(T item)
    {
        Event.Invoke(item);
    }
}
