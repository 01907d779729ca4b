/*
 * Holds the player's critical damage: it is reset to the default on each spawn and moved by each
 * delta that EffectSetter reports; until the first spawn it stays at 0.
 */
using UnityEngine;

public class CriticDamageSetter : MonoBehaviour{
    public Player player;
    public EffectSetter effectSetter;

    public FloatVariable defaultCriticalDamage;
    [ReadOnly]
    public float criticalDamage;

    private void Awake()
    {
        player.EOnSpawn += new IOUtils.Spawnable.DOnSpawn(OnPlayerSpawned);
        effectSetter.EOnCriticalDamageChanged += new EffectSetter.DOnCriticalDamageChanged(OnCriticalDamageChanged);
    }

    private void OnCriticalDamageChanged(EffectRunner effectRunner, BaseStat source, float rate)
    {
        // E.g. default 1.5 plus 0.5 gives 2.0.
        criticalDamage += rate;
    }

    private void OnPlayerSpawned(IOUtils.Spawnable spawnable)
    {
        criticalDamage = defaultCriticalDamage.value;
    }
}
