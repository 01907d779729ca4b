using System.Collections;
using UnityEngine;

public class AgilitySetter : MonoBehaviour
{
    [ReadOnly] public FloatVariable currentAgility;
    public FloatVariable maxAgility;
    public FloatVariable agilityIncreasingSpeed;
    Coroutine filler;
    /// <summary>
    /// Adds the change and, if below max, starts a refill in place of the one running, so only one
    /// refills at a time.
    /// </summary>
    public void ChangeAgility(float agility)
    {
        currentAgility.value += agility;
        if(currentAgility.value < maxAgility.value)
        {
            if(filler != null)
                StopCoroutine(filler);
            filler = StartCoroutine(AgilityFiller());
        }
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
