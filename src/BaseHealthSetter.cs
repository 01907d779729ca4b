/*
 * Holds the player's base health: it is reset to the default in Awake and on every spawn, then
 * moved by each base-health delta that EffectSetter reports, e.g. default 100 plus 20 gives 120.
 */
using UnityEngine;
using UnityEngine.UI;

public class BaseHealthSetter : MonoBehaviour{
    public Player player;
    public EffectSetter setter;

    public FloatVariable defaultHealth;
    [ReadOnly]
    public float health;

    private void Awake()
    {
        player.EOnSpawn += new IOUtils.Spawnable.DOnSpawn(OnPlayerSpawned);
        setter.EOnBaseHealthChanged += new EffectSetter.DOnBaseHealthChanged(OnBaseHealthChanged);

        OnPlayerSpawned(null);
    }

    public void OnBaseHealthChanged(EffectRunner effectRunner, BaseStat source, float rate)
    {
        health += rate;
    }

    public void OnPlayerSpawned(IOUtils.Spawnable spawnable)
    {
        health = defaultHealth.value;
    }
}
