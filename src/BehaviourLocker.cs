/*
 * Holds settings only, a lock time, a lock type and a list of special states, with no logic of its
 * own.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/AI/BehaviourLocker")]
public class BehaviourLocker : ScriptableObject
{
    public float lockTime;
    public LockType lockType;
    public List<AIState> specialStates;
}
