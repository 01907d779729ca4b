/*
 * Plain serializable record pairing the player who killed with the player who died.
 */
using UnityEngine;
[System.Serializable]
public class Death
{
    public Death(Player killer, Player died)
    {
        this.killer = killer;
        this.died = died;
    }
    public Player killer;
    public Player died;
}
