/*
 * Asset naming an effect pack to apply to spawnables of one type on one team when the event is
 * raised.
 */
using UnityEngine;
using IOUtils;

[CreateAssetMenu(menuName = "IOUtils/Effect Utils/EventBasedEffect")]
public class EventBasedEffect : ScriptableObject 
{
    public int targetTeam;
    public SpawnableType targetType;
    public EffectPack effectPack;
}
