/*
 * Applies one fixed level-up effect to the player each time the player level setter reports a
 * level-up. It does this by raising an event wired to the effect setter with a null source.
 */
using System.Collections.Generic;
using UnityEngine;
public class ElementCharacter
{
    public List<StringVariable> skillElementNames;
    public ElementCharacter() {
        // Starts with an empty list so entries can be added right away.
        skillElementNames=new List<StringVariable>();
    }
}
public class LevelUpStatSetter : MonoBehaviour
{
    public PlayerLevelSetter levelSetter;
    public ElementCharacter elementCharacter;
    public Player player;
    public EffectSetter effectSetter;
    public FloatVariable increaseAmount;
    public Effect levelUpEffect;
    public StringVariable fireElement;
    public StringVariable waterElement;
    public StringVariable earthElement;
    public StringVariable windElement;
    void Awake()
    {
        levelSetter.EOnPlayerLevelUp+=OnPlayerLevelUp;
        EOnLevelUpStatsGained+=effectSetter.NewEffect;
    }
    public delegate void DOnLevelUpStatsGained(Effect effect,Player player,Effector effectSource);
    public event DOnLevelUpStatsGained EOnLevelUpStatsGained;
    public void OnPlayerLevelUp()
    {
        EOnLevelUpStatsGained(levelUpEffect,player,null);
    }
}
