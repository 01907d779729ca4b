/*
 * The players created in one spawn wave of a team, keyed by the wave index.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class SpawnSet
{
    public int setNo;
    public List<Player> players;

    public SpawnSet(int sNo, List<Player> p)
    {
        this.setNo = sNo;
        this.players = p;
    }
}
