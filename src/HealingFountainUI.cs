/*
 * Scales an image's x axis to show fountain energy, listening to EOnManaChanged from Awake;
 * maxEnergy must be set through OnMaxEnergyChanged or the inspector, and not be 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UIElements;

public class HealingFountainUI : MonoBehaviour
{
    public HealingFountain fountain;
    public FloatVariable default_maxEnergy;
    public float maxEnergy;
    public Transform imageTransform;

    [ReadOnly]
    public float xDefaultValue;

    private void Awake()
    {
        fountain.EOnManaChanged += SetEnergyUI;
        xDefaultValue = imageTransform.localScale.x;
    }

    public void SetEnergyUI(float currentEnergy)
    {
        // Starting x scale 2, energy 30 and maxEnergy 60 give x 1; z is forced to 1.
        imageTransform.localScale = new Vector3
            (xDefaultValue * currentEnergy / maxEnergy, imageTransform.localScale.y, 1);
    }

    public void OnMaxEnergyChanged(float newMaxEnergy)
    {
        maxEnergy = newMaxEnergy;
    }
}
