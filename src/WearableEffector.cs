/*
 * Applies a player's cosmetic effects. On spawn and whenever wearables are attached, it passes
 * each effect from the body skin, the weapon skin and, if present, the title to the EffectSetter
 * for this player.
 */
using UnityEngine;
using IOUtils;

public class WearableEffector : MonoBehaviour
{
    public PlayerProfileSetter profileSetter;
    public EffectSetter effectSetter;
    public Player player;

    /// <summary>
    /// Subscribes in Awake, so player and profileSetter must already be assigned by then.
    /// </summary>
    private void Awake() {
        player.EOnSpawn += Effect;
        profileSetter.EOnWearablesAttached += Effect;
    }

    /// <summary>
    /// Adapter matching the EOnSpawn signature; the spawnable argument is ignored.
    /// </summary>
    public void Effect(Spawnable spawnable)
    {
        Effect();
    }

    public void Effect()
    {
        for(int i=0;i<profileSetter.playerProfile.bodySkin.skinEffects.Count;i++)
        {
            effectSetter.NewEffect(profileSetter.playerProfile.bodySkin.skinEffects[i], player, null);
        }
        for(int i=0;i<profileSetter.playerProfile.weaponSkin.skinEffects.Count;i++)
        {
            effectSetter.NewEffect(profileSetter.playerProfile.weaponSkin.skinEffects[i], player, null);
        }
        // The title is optional and is skipped when null.
        if(profileSetter.playerProfile.title != null)
        {
            for(int i=0;i<profileSetter.playerProfile.title.effects.Count;i++)
            {
                effectSetter.NewEffect(profileSetter.playerProfile.title.effects[i], player, null);
            }
        }
    }
}
