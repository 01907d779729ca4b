/*
 * Body part data that also carries an animator controller and the weapon's skills.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/Weapon")]
public class WeaponData : BodyPartData
{
    public RuntimeAnimatorController animator;
    public List<Skill> skills;
}
