/*
 * Holds only a reference to the effect setter and has no behavior.
 */
using UnityEngine;
public class ImmuneManager : MonoBehaviour
{
    public EffectSetter effectSetter;
}
