/*
 * Base class for stages: a name for lookup plus activate, deactivate and change hooks.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Serialization;

public abstract class Stage : MonoBehaviour
{
    public string stageName;
    
    public abstract void Activate();
    public abstract void Deactivate();
    public abstract void Change(string stageName);
}
