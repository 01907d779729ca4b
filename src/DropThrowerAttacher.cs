/*
 * Adds a DropThrower child to each player whose matching PlayerTypes entry has dropThrower set,
 * and passes it that entry's drops and dropCounts.
 */
using System.Collections.Generic;
using UnityEngine;

public class DropThrowerAttacher:MonoBehaviour
{
    public GameObject dropThrowerObje;

    private DropThrower dropThrower;
    private GameObject currentObject;

    public void AttachDropThrowers(List<List<Player>> players, PlayerTypes playerTypes)
    {
        for(int i=0;i<players.Count;i++)
        {
            for(int j=0;j<players[i].Count;j++)
            {
                // players[i][j] is paired with playerTypes.teams[i].players[j] by index, so both
                // must have the same shape.
                if(playerTypes.teams[i].players[j].dropThrower)
                {
                    // As a child of the player, the thrower's transform.position follows the
                    // player, so drops are thrown from where it died.
                    currentObject = Instantiate(dropThrowerObje, players[i][j].transform);
                    dropThrower = currentObject.GetComponent<DropThrower>();

                    dropThrower.AttachToSpawnable(players[i][j], 
                                                  playerTypes.teams[i].players[j].drops,
                                                  playerTypes.teams[i].players[j].dropCounts);
                }
            }
        }
    }
}
