/*
 * Handles EventBasedEffect events. When the spawnable matches, it applies the event's pack through
 * the EffectSetter using a pooled EffectUser.
 */
using UnityEngine;
using IOUtils;

public class EventEffectSetter : MonoBehaviour
{
    public EffectSetter effectSetter;
    public Spawnable spawnable;

    public EffectUserPooler effectUserPooler;
    EffectUser effectUser;

    private void Awake()
    {
        effectUserPooler = new EffectUserPooler();
    }

    public void OnEffectRaised(EventBasedEffect eventBaseEffect)
    {
        // Both type and team must match; either mismatch drops the event.
        if(spawnable.spawnableType != eventBaseEffect.targetType)
        {
            return;
        }
        if(spawnable.teamNo != eventBaseEffect.targetTeam)
        {
            return;
        }

        effectUser = effectUserPooler.GetEffectUser();
        // Only the pack is set; the source, player, extra packs and parent are all null. The user
        // goes back to the pool when it raises EOnJobDone.
        effectUser.SetEffectUser(eventBaseEffect.effectPack, null, null, null, null, null);

        effectSetter.NewEffectPack(effectUser);
    }
}
