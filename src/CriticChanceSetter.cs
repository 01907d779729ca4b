/*
 * Holds the player's critical chance: it is reset to the default on each spawn and moved by each
 * delta that EffectSetter reports; until the first spawn it stays at 0.
 */
using UnityEngine;

public class CriticChanceSetter : MonoBehaviour{
    public Player player;
    public EffectSetter effectSetter;

    public FloatVariable defaultCriticChance;
    [ReadOnly]
    public float criticalChance;

    private void Awake()
    {
        player.EOnSpawn += new IOUtils.Spawnable.DOnSpawn(OnPlayerSpawned);
        effectSetter.EOnCriticalChanceChanged += new EffectSetter.DOnCriticalChanceChanged(OnCriticChanceChanged);
    }

    private void OnCriticChanceChanged(EffectRunner effectRunner, BaseStat source, float rate)
    {
        // E.g. default 0.1 plus 0.05 gives 0.15.
        criticalChance += rate;
    }

    private void OnPlayerSpawned(IOUtils.Spawnable spawnable)
    {
        criticalChance = defaultCriticChance.value;
    }
}
