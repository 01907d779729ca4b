/*
 * Lists waiting players' names on a fixed set of labels: deaths append to its own queue, respawns
 * remove from it, and SetTexts writes the first queueTexts.Count names in queue order and blanks
 * the rest.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UIElements;

public class HealingFountain_QueueUI : MonoBehaviour
{
    public List<TextMeshPro> queueTexts;
    public List<Player> queue;

    void OnEnable()
    {
        for(int i = 0; i < queueTexts.Count; i++)
        {
            // Only the labels are cleared here; queue keeps its entries.
            queueTexts[i].text = string.Empty;
        }
    }

    public void OnPlayerRespawn(Player player)
    {
        queue.Remove(player);
        SetTexts();
    }

    public void OnPlayerDie(Player player)
    {
        queue.Add(player);
        SetTexts();
    }

    public void SetTexts()
    {
        for(int i = 0; i < queueTexts.Count; i++)
        {

            if (queue.Count > i)
            {
                queueTexts[i].text = queue[i].name;
            }
            else
            {
                queueTexts[i].text = string.Empty;
            }
        }
    }
}
