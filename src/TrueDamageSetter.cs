/*
 * Holds the player's true damage. It resets to its default on each spawn and rises or falls by
 * each effect's signed rate.
 */
using UnityEngine;

public class TrueDamageSetter : MonoBehaviour
{
    [ReadOnly]public float trueDamage;
    public Player player;
    public EffectSetter effectSetter;
    public FloatVariable defaultTrueDamage;

    private void Awake()
    {
        player.EOnSpawn += OnPlayerSpawned;
        effectSetter.EOnTrueDamageChanged += OnTrueDamageChanged;
        // Called once with null, so trueDamage holds its default before the first spawn.
        OnPlayerSpawned(null);
    }

    
    public void OnTrueDamageChanged(EffectRunner effectRunner, BaseStat source, float rate)
    {
            trueDamage += rate;
    }

    public void OnPlayerSpawned(IOUtils.Spawnable spawnable)
    {
        trueDamage = defaultTrueDamage.value;
    }
}
