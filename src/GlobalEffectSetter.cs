/*
 * Applies an effect pack to the player with no source. Each call takes an effect user from a
 * pooler, fills it with the pack and the player, and hands it to the effect setter.
 */
using UnityEngine;
public class GlobalEffectSetter : MonoBehaviour
{
    public Player player;
    public EffectSetter effectSetter;
    public EffectUserPooler effectUserPooler;
    EffectUser effectUser;
    private void Awake() {
        effectUserPooler=new EffectUserPooler();
    }
    public void OnGlobalEffect(EffectPack effectPack)
    {
        effectUser=effectUserPooler.GetEffectUser();
        effectUser.SetEffectUser(effectPack,null,player,null,null,null);
        effectSetter.NewEffectPack(effectUser);
    }
}
