/*
 * Holds the player's dodge chance: it is reset to the default on each spawn and moved by each
 * delta that EffectSetter reports; before the first spawn it stays at 0.
 */
using UnityEngine;

public class DodgeSetter : MonoBehaviour
{
    public Player player;
    public EffectSetter effectSetter;
    public FloatVariable defaultDodgeChance;
    [ReadOnly]
    public float dodgeChance;

    private void Awake()
    {
        player.EOnSpawn += new IOUtils.Spawnable.DOnSpawn(OnPlayerSpawned);
        effectSetter.EOnDodgeChanceChanged += new EffectSetter.DOnDodgeChanceChanged(OnDodgeChanceChanged);
    }

    private void OnDodgeChanceChanged(EffectRunner effectRunner, BaseStat source, float rate)
    {
        // E.g. 0.05 plus 0.1 gives 0.15.
        dodgeChance += rate;
    }

    private void OnPlayerSpawned(IOUtils.Spawnable spawnable)
    {
        dodgeChance = defaultDodgeChance.value;
    }
}
