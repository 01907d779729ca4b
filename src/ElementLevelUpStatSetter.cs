/*
 * Applies a per-element effect to the player whenever the element level rises. The selected
 * element is remembered from the level setter's selection event, and each level-up raises an
 * event, wired in Awake to the effect setter, that carries the matching effect.
 */
using UnityEngine;
public class ElementLevelUpStatSetter : MonoBehaviour
{
    public Player player;
    public ElementLevelSetter_SingleChase elementLevelSetter;
    public EffectSetter effectSetter;
    public Effect earthEffect,fireEffect,waterEffect,windEffect;
    public StringVariable earth,fire,water,wind;
    [ReadOnly]
    public StringVariable currentElement;
    void Awake()
    {
        elementLevelSetter.EOnElementLevelUp += ElementLevelUpEffect;
        elementLevelSetter.EOnElementSelected+=ElementSelected;
        // With this subscription the effect setter receives every effect this class raises, always
        // with a null source.
        EOnElementLevelUpStatsGained += effectSetter.NewEffect;
    }
    public delegate void DOnElementLevelUpStatsGained(Effect effect,Player player,Effector effectSource);
    public event DOnElementLevelUpStatsGained EOnElementLevelUpStatsGained;
    public void ElementSelected(StringVariable elementName)
    {
        currentElement=elementName;
    }
    public void ElementLevelUpEffect()
    {
        // Matches the selected StringVariable against each of the four with ==; if none has been
        // selected or none matches, nothing is raised.
        if(currentElement==earth)
        {
            EOnElementLevelUpStatsGained(earthEffect,player,null);
        }
        if(currentElement==fire)
        {
            EOnElementLevelUpStatsGained(fireEffect,player,null);
        }
        if(currentElement==water)
        {
            EOnElementLevelUpStatsGained(waterEffect,player,null);
        }
        if(currentElement==wind)
        {
            EOnElementLevelUpStatsGained(windEffect,player,null);
        }
    }
}
