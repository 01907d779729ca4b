/*
 * Base weapon component. Attaching it to a player records the holder and subscribes to two events:
 * the holder's skill animation end, which deactivates the weapon, and its skill controller's
 * enable requests, which show or hide this game object when the partType matches. activity is a
 * flag set by OnActivate and cleared by OnDeactivate.
 */
using IOUtils;
using UnityEngine;

[System.Serializable]
public class Weapon : MonoBehaviour
{
    [ReadOnly] public Player holder;
    [ReadOnly] public bool activity;
    public WeaponAttackType weaponAttackType;
    [Tooltip("Weapon Type")]public StringVariable weaponPartType;
    [Tooltip("Weapon Part Type")]public StringVariable partType;
    public ColliderChecker hitChecker;

    public virtual void OnPlayerAttached(Player player)
    {
        holder = player;
        holder.EOnSkillAnimationEnd += OnDeactivate;
        holder.skillController.EOnSetEnablityWeapon += OnSetEnability;
    }

    public void OnSetEnability(StringVariable partType,bool able)
    {
        if(this.partType == partType)
        {
            gameObject.SetActive(able);
        }
    }

    public void OnActivate()
    {
        activity = true;
    }

    public void OnDeactivate()
    {
        activity = false;
    }
}
