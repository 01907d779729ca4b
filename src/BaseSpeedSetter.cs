/*
 * Holds the player's base speed: it is reset to the default in Awake and on every spawn, then
 * moved by each base-speed delta that EffectSetter reports, e.g. default 5 plus -1 gives 4.
 */
using UnityEngine;

[System.Serializable]
public class BaseSpeedSetter : MonoBehaviour
{
    public Player player;
    public EffectSetter setter;

    public FloatVariable defaultSpeed;
    [ReadOnly]
    public float speed;

    private void Awake()
    {
        player.EOnSpawn += new IOUtils.Spawnable.DOnSpawn(OnPlayerSpawned);
        setter.EOnBaseSpeedChanged += new EffectSetter.DOnBaseSpeedChanged(OnBaseSpeedChanged);

        OnPlayerSpawned(null);
    }

    public void OnBaseSpeedChanged(EffectRunner effectRunner, BaseStat source, float rate)
    {
        speed += rate;
    }

    public void OnPlayerSpawned(IOUtils.Spawnable spawnable)
    {
        speed = defaultSpeed.value;
    }
}
