/*
 * Builds the AI lineup as one list per team with one GetRandomAI result per player slot, so
 * indices mirror playerTypes.teams; a team with no players gets an empty inner list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UIElements;

[CreateAssetMenu(menuName = "IOUtils/GameModeUtils/GameModes/IO/AISetter")]
public class AISetter_IO : AISetter
{
    public override List<List<AIUser>> GetAIs()
    {
        List<List<AIUser>> outputs = new List<List<AIUser>>();

        for (int i = 0; i < playerTypes.teams.Count; i++)
        {
            List<AIUser> outputs_team = new List<AIUser>();
            for(int j = 0; j < playerTypes.teams[i].players.Count; j++)
            {
                outputs_team.Add(GetRandomAI());
            }
            outputs.Add(outputs_team);
        }

        return outputs;
    }
}
