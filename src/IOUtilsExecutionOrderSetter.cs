/*
 * Component with an empty Awake that also runs in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class IOUtilsExecutionOrderSetter : MonoBehaviour
{
    private void Awake() {
    }
}
