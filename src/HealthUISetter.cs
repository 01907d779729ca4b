/*
 * Shrinks a health bar along x in proportion to health over max health, using the starting x scale
 * as the full-health width.
 */
using UnityEngine;
public class HealthUISetter : MonoBehaviour
{
    public HealthSetter healthSetter;
    public FloatVariable defaultMaxHealth;
    [ReadOnly]
    public float maxHealth;
    public Transform imageTransform;
    [ReadOnly]
    public float xDefaultValue;
    void Awake()
    {
        healthSetter.EOnHealthChanged+=SetHealthScale;
        healthSetter.EOnMaxHealthChanged+=OnMaxHealthChanged;
        xDefaultValue=imageTransform.localScale.x;
        maxHealth=defaultMaxHealth.value;
    }
    public void SetHealthScale(float health)
    {
        // For example, with starting x scale 2, health 30 and max 60, the x scale becomes 1. z is
        // forced to 1.
        imageTransform.localScale=new Vector3(xDefaultValue*health/maxHealth,imageTransform.localScale.y,1);
    }
    public void OnMaxHealthChanged(float newMaxHealth)
    {
        maxHealth=newMaxHealth;
    }
}
