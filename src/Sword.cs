using IOUtils;
using UnityEngine;

/// <summary>
/// Weapon whose hit checker is listened to while it is enabled.
/// </summary>
public class Sword : Weapon
{
    private void OnEnable()
    {
        hitChecker.EOnTriggerEnter += WeaponCollidedWithPlayer;   
    }

    private void OnDisable()
    {
        hitChecker.EOnTriggerEnter -= WeaponCollidedWithPlayer;
    }

    public void WeaponCollidedWithPlayer(GameObject obje, string tag)
    {

    }
}
