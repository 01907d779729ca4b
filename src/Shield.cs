/*
 * Shield weapon that listens to its hit checker from OnEnable on and, while active, deactivates
 * the Weapon on any object tagged "Weapon" that it touches.
 */
using UnityEngine;

public class Shield : Weapon
{
    private void OnEnable()
    {
        hitChecker.EOnTriggerEnter += ShieldCollidedWithWeapon;
    }

    public void ShieldCollidedWithWeapon(GameObject obje, string tag)
    {
        if(tag == "Weapon")
        {
            // An inactive shield ignores the hit and leaves the other weapon as it is.
            if (!activity) return;

            Weapon otherWeapon = obje.GetComponent<Weapon>();
            otherWeapon.OnDeactivate();
        }
    }
}
