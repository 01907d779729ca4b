/*
 * Holds a base defense that is reset to its default in Awake and moved by each reported delta; it
 * subscribes to no spawn event itself and leaves that to subclasses.
 */
using UnityEngine;

public class BaseDefenseSetter : MonoBehaviour
{
    public EffectSetter setter;

    public FloatVariable defaultDefense;
    [ReadOnly]
    public float defense;

    protected void Awake()
    {
        setter.EOnBaseDefenseChanged += new EffectSetter.DOnBaseDefenseChanged(OnBaseDefenseChanged);

        OnSpawned(null);
    }

    public void OnBaseDefenseChanged(EffectRunner effectRunner, BaseStat source, float rate)
    {
        defense += rate;
    }

    public void OnSpawned(IOUtils.Spawnable spawnable)
    {
        defense = defaultDefense.value;
    }
}
