/*
 * Holds the player's base attack: it is reset to the default in Awake and on every spawn, then
 * moved by each base-damage delta that EffectSetter reports, e.g. default 10 plus 5 gives 15.
 */
using UnityEngine;
using UnityEngine.UI;

public class BaseAttackSetter : MonoBehaviour{
    public Player player;
    public EffectSetter setter;

    public FloatVariable defaultAttack;
    [ReadOnly]
    public float attack;

    private void Awake()
    {
        player.EOnSpawn += new IOUtils.Spawnable.DOnSpawn(OnPlayerSpawned);
        setter.EOnBaseDamageChanged += new EffectSetter.DOnBaseDamageChanged(OnBaseAttackChanged);

        OnPlayerSpawned(null);
    }

    public void OnBaseAttackChanged(EffectRunner effectRunner, BaseStat source, float rate)
    {
        attack += rate;
    }

    public void OnPlayerSpawned(IOUtils.Spawnable spawnable)
    {
        attack = defaultAttack.value;
    }
}
