using System.Collections;
using UnityEngine;

public class AgilitySetter : MonoBehaviour
{
    [ReadOnly] public FloatVariable currentAgility;
    public FloatVariable maxAgility;
    public FloatVariable agilityIncreasingSpeed;
    /// <summary>
    /// Adds the change and, if below max, starts a refill; each call below max starts another
    /// coroutine, so several can refill at once.
    /// </summary>
    public void ChangeAgility(float agility)
    {
        currentAgility.value += agility;
        if(currentAgility.value < maxAgility.value)
            StartCoroutine(AgilityFiller());
    }
    IEnumerator AgilityFiller()
    {
        while(true)
        {
            // Waits about one frame per step, so the refill rate depends on frame rate, adding
            // agilityIncreasingSpeed per step.
            yield return new WaitForSeconds(Time.deltaTime);
            currentAgility.value += agilityIncreasingSpeed.value;
            // Clamps to the maximum and ends the coroutine.
            if(currentAgility.value >= maxAgility.value)
            {
                currentAgility.value = maxAgility.value;
                break;
            }
        }
    }
}
