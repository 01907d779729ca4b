/*
 * Recycles EffectUser objects. GetEffectUser moves one from the passive list to the active list,
 * creating a new one when none is free. A user's EOnJobDone event moves it back to the passive
 * list.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectUserPooler
{
    public List<EffectUser> pasiveEffectUsers;
    public List<EffectUser> activeEffectUsers;
    EffectUser effectUser;
    public EffectUserPooler()
    {
        pasiveEffectUsers = new List<EffectUser>();
        activeEffectUsers = new List<EffectUser>();
    }

    public EffectUser GetEffectUser()
    {
        if(pasiveEffectUsers.Count > 0)
        {
            return ReturnEffectUser();
        }

        effectUser = new EffectUser();
        // Subscribed only once, at creation, so a recycled user never gets a second handler.
        effectUser.EOnJobDone += OnEffectUserDone;
        pasiveEffectUsers.Add(effectUser);

        return ReturnEffectUser();
    }

    EffectUser ReturnEffectUser()
    {
        effectUser = pasiveEffectUsers[0];
        pasiveEffectUsers.RemoveAt(0);
        activeEffectUsers.Add(effectUser);

        // This is the user just taken from the passive list, since Add appends it last.
        return activeEffectUsers[activeEffectUsers.Count - 1];
    }

    void OnEffectUserDone(EffectUser effectUser)
    {
        activeEffectUsers.Remove(effectUser);
        pasiveEffectUsers.Add(effectUser);
    }
}
