/*
 * Shows an enemy countdown in a text label seeded by SetEnemyCounter; each DecreaseCounter
 * refreshes the text and raises onCountZeroed only when it lands exactly on 0, never again below
 * it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UIElements;
using TMPro;
public class EnemyCounter : MonoBehaviour
{
    public TextMeshProUGUI counter;
    int count;
    public GameEvent onCountZeroed;

    public void SetEnemyCounter(IntVariable defaultCounter)
    {
        count = defaultCounter.value;
        counter.text = count.ToString();
    }
    
    public void DecreaseCounter()
    {
        count--;
        counter.text = count.ToString();
        if (count == 0)
        {
            Debug.Log("Game ended with: Enemy Count");
            onCountZeroed.Raise();
        }
    }
}
