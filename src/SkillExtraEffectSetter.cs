/*
 * Keeps reference counts for two sets of EffectPack assets, additional and increasing.
 * AddExtraEffect raises the count of each non-null argument, or inserts it at 1. RemoveExtraEffect
 * lowers the count and drops the key at zero, so only packs with a live count stay keyed. Both
 * maps are emptied when the player dies, through the EOnDie subscription made in Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillExtraEffectSetter : MonoBehaviour
{
  public Player player;
  [ReadOnly] public Dictionary<EffectPack, int> increasingEffects;
  [ReadOnly] public Dictionary<EffectPack, int> additionalEffects;
  void Awake()
  {
    player.EOnDie += OnPlayerDie;
    increasingEffects = new Dictionary<EffectPack, int>();
    additionalEffects = new Dictionary<EffectPack, int>();
  }
  public void OnPlayerDie(GameObject source)
  {
    increasingEffects.Clear();
    additionalEffects.Clear();
  }

  public void AddExtraEffect(EffectPack additionalEffect, EffectPack increasingEffect)
  {
    if(additionalEffect != null)
    {
      if(additionalEffects.ContainsKey(additionalEffect))
      {
        additionalEffects[additionalEffect]++;
      }
      else
      {
        additionalEffects.Add(additionalEffect, 1);
      }
    }
    if(increasingEffect != null)
    {
      if(increasingEffects.ContainsKey(increasingEffect))
      {
        increasingEffects[increasingEffect]++;
      }
      else
      {
        increasingEffects.Add(increasingEffect, 1);
      }
    }
  }

  public void RemoveExtraEffect(EffectPack additionalEffect, EffectPack increasingEffect)
  {
    if(additionalEffect != null)
    {
      // The pack must already be keyed; otherwise the indexer throws KeyNotFoundException.
      additionalEffects[additionalEffect]--;
      if(additionalEffects[additionalEffect] == 0)
      {
        additionalEffects.Remove(additionalEffect);
      }
    }
    if(increasingEffect != null)
    {
      increasingEffects[increasingEffect]--;
      if(increasingEffects[increasingEffect] == 0)
      {
        increasingEffects.Remove(increasingEffect);
      }
    }
  }
}
