/*
 * Non-generic subclass of UnityEvent<Achievement>, marked serializable so it can be stored in
 * fields.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class UnityEvent_Achievement : UnityEvent<Achievement> {}
