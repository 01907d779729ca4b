using IOUtils;
using UnityEngine;

/// <summary>
/// Weapon whose hit checker is listened to from OnEnable.
/// </summary>
public class Sword : Weapon
{
    private void OnEnable()
    {
        hitChecker.EOnTriggerEnter += WeaponCollidedWithPlayer;   
    }

    public void WeaponCollidedWithPlayer(GameObject obje, string tag)
    {

    }
}
