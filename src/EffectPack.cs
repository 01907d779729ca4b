/*
 * Asset that groups Effect assets into an ordered list of sequences; BackPack and Effector pass
 * whole packs to an EffectSetter.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/Effect Utils/EffectPack")]
public class EffectPack : ScriptableObject
{
    public bool unstoppable;
    public List<EffectSequence> sequences;



}

[System.Serializable]
public class EffectSequence
{
    public List<Effect> effects;
}
