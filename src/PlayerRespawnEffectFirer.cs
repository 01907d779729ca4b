/*
 * Reapplies a fixed respawn effect pack to the player whenever the effect setter clears its effect
 * list. One effect user, built in Awake, is reused for every call.
 */
using UnityEngine;

public class PlayerRespawnEffectFirer : MonoBehaviour
{
    public EffectPack respawnEffect;
    public Player player;
    public EffectSetter effectSetter;
    public EffectUser user;
    private void Awake() {
        user=new EffectUser(respawnEffect,null,player,null,null,null);
        effectSetter.EOnEffectListClear+=OnSpawn;
    }
    public void OnSpawn()
    {
        effectSetter.NewEffectPack(user);
    }
}
