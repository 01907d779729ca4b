/*
 * Weapon that also hands its holder to an essence activator when it is attached to a player.
 */
using UnityEngine;

public class Staff : Weapon
{
    public StaffEssenceActivator essenceActivator;

    public override void OnPlayerAttached(Player player)
    {
        base.OnPlayerAttached(player);
        essenceActivator.Set(player);
    }
}
