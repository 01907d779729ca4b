/*
 * Toggles the backpack display: each ShowSlots call flips slotsDisplaying and raises showBackPack
 * when it becomes true or closeBackPack when it becomes false, starting hidden after Awake.
 */
using UnityEngine;

public class SlotActivator:MonoBehaviour
{
    public GameObject slotsParent;
    public GameEvent showBackPack;
    public GameEvent closeBackPack;

    [ReadOnly] public bool slotsDisplaying;

    private void Awake()
    {
        slotsDisplaying = false;
    }

    public void ShowSlots()
    {
        // From the starting state, a first call raises showBackPack and a second raises
        // closeBackPack.
        slotsDisplaying = !slotsDisplaying;

        if(slotsDisplaying)
        {
            showBackPack.Raise();
        }
        else
        {
            closeBackPack.Raise();
        }
    }
}
