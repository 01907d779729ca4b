/*
 * Tracks the player's armor penetration and its rate as running totals. Each spawn resets both to
 * their configured defaults, and effect change events add their deltas on top.
 */
using UnityEngine;
public class ArmorPenetrationSetter : MonoBehaviour
{
    [ReadOnly]
    public float armorPenetration;
    [ReadOnly]
    public float armorPenetrationRate;
    public Player player;
    public EffectSetter effectSetter;
    public FloatVariable defaultArmorPenetration;
    public FloatVariable defaultArmorPenetrationRate;
    private void Awake() {
        player.EOnSpawn+=OnPlayerSpawned;
        effectSetter.EOnArmorPenetrationChanged+=OnArmorPenetrationChanged;
        effectSetter.EOnArmorPenetrationRateChanged+=OnArmorPenetrationRateChanged;
        // Called once with null so both values hold their defaults before any spawn event fires;
        // the handler never reads its argument.
        OnPlayerSpawned(null);
    }
    public void OnArmorPenetrationChanged(EffectRunner effectRunner,BaseStat source,float rate)
    {
        // Adds rather than sets, so a negative rate undoes an earlier increase.
        armorPenetration+=rate;
    }
    public void OnArmorPenetrationRateChanged(EffectRunner effectRunner,BaseStat source,float rate)
    {
        armorPenetrationRate+=rate;
    }
    public void OnPlayerSpawned(IOUtils.Spawnable spawnable)
    {
        armorPenetration=defaultArmorPenetration.value;
        armorPenetrationRate=defaultArmorPenetrationRate.value;
    }
}
