/*
 * Holds the player's rotation speed. It starts at a default, each effect adds its signed rate, and
 * GetRotationSpeed clamps the sum between zero and a maximum. Effects are sorted by the sign of
 * their base rotation speed, so a stun dispel can remove the slowing ones.
 */
using System.Collections.Generic;
using UnityEngine;

public class RotationSpeedSetter : MonoBehaviour { 
    public Player player;
    public EffectSetter setter;
    public FloatVariable defaultRotationSpeed;
    public FloatVariable maxRotationSpeed;
    [ReadOnly]public float rotationSpeed;

    public List<EffectRunner> positiveEffects;
    public List<EffectRunner> negativeEffects;
    

    private void Awake()
    {
        positiveEffects=new List<EffectRunner>();
        negativeEffects= new List<EffectRunner>();
        player.EOnSpawn += OnPlayerSpawned;
        setter.EOnBaseRotationSpeedChanged += OnRotationSpeedChanged;
        setter.EOnRemoveMoveAndAttackProhibitor += OnRemoveStun;
        // Called once here with null, so the speed is set before the first spawn event.
        OnPlayerSpawned(null);
    }

    public void OnRotationSpeedChanged(EffectRunner effectRunner, BaseStat source, float rate, bool apply)
    {
        if (apply)
        {
            // A base speed of zero is filed as negative.
            if (source.baseRotationSpeed > 0)
            {
                positiveEffects.Add(effectRunner);
            }
            else
            {
                negativeEffects.Add(effectRunner);
            }
        }
        else
        {
            if (source.baseRotationSpeed > 0)
            {
                positiveEffects.Remove(effectRunner);
            }
            else
            {
                negativeEffects.Remove(effectRunner);
            }
        }
        
        rotationSpeed+=rate;
    }

    public float GetRotationSpeed()
    {
        // Example: with a maximum of 300, a sum of -20 gives 0, 450 gives 300 and 120 gives 120.
        if (rotationSpeed<=0)
        {
            return 0;
        }
        else if (rotationSpeed> maxRotationSpeed.value)
        {
            return maxRotationSpeed.value;
        }
        else
        {
            return rotationSpeed;
        }
    }

    public void OnRemoveStun(EffectRunner effectRunner)
    {
        // Walked from the end so entries taken out during removal don't shift the ones still to
        // visit; permanent effects are kept.
        for (int a = negativeEffects.Count - 1; a >= 0; a--)
        {
            if (!negativeEffects[a].effect.permanent)
            {
                setter.OnRemoveEffect(negativeEffects[a]);
            }
        }
    }

    public void OnPlayerSpawned(IOUtils.Spawnable spawnable)
    {
        rotationSpeed = defaultRotationSpeed.value;
    }
}
