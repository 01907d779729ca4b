/*
 * On each enable, logs once and then raises every GameEvent in fireEvents "times" times in a row,
 * one event after another in array order.
 */
using UnityEngine;

[RequireComponent(typeof(IOUtilsExecutionOrderSetter))]
[ExecutionOrderTime(1000)]
public class Test_EventFirer : MonoBehaviour
{
    public GameEvent[] fireEvents;

    [SerializeField]public int times;

    private void OnEnable()
    {
        Debug.Log("EventFirer Enabled");
        for (int i = 0; i < fireEvents.Length; i++)
        {
            for (int j = 0; j < times; j++)
            {
                fireEvents[i].Raise();
            }
        }
    }
}
