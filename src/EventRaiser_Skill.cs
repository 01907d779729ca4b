/*
 * Fires an inspector-wired UnityEvent with the given Skill when Raise runs.
 */
using UnityEngine;

public class EventRaiser_Skill : MonoBehaviour
{
    [SerializeField]
    public UnityEvent_Skill Event;

    public void Raise(Skill item)
    {
        Event.Invoke(item);
    }
}
