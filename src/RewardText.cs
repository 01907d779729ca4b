/*
 * Holds one legacy Unity UI Text reference.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardText
{
    public Text text;
}
