/*
 * Data-only asset pairing a partType with a disableByTime flag and an enableAfterTime value.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/SkillUtils/WeaponEnabler")]
public class WeaponEnabler : ScriptableObject
{
    public StringVariable partType;
    public bool disableByTime;
    public float enableAfterTime;
}
