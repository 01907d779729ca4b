/// <summary>
/// Declares a Weapon subclass with no members beyond those it inherits.
/// </summary>
public class HybridRebel_Spear : Weapon
{

}
