/*
 * Weapon subtype that adds no members of its own and works as Weapon does.
 */
using UnityEngine;

public class Axe : Weapon
{
}
