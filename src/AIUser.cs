/*
 * Pairs each AI logic with its own AIBehaviour. On each CheckNewState it clears every behaviour's
 * available flag, lets each logic fill its behaviour, and returns the available behaviour with the
 * highest priority, or null when none is available.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class AIUser
{
    public List<LogicBehaviour> logicBehaviours;

    public float thinkTime;

    public AIUser(AI ai)
    {
        logicBehaviours = new List<LogicBehaviour>();

        for (int i = 0; i < ai.logics.Count; i++)
        {
            OnNewLogicAdd(ai.logics[i]);
        }

        thinkTime = ai.thinkTime;
    }

    public void OnNewLogicAdd(AILogic newLogic)
    {
        // A logic added here takes part from the next CheckNewState on.
        logicBehaviours.Add(new LogicBehaviour(newLogic, new AIBehaviour()));
    }

    public AIBehaviour CheckNewState(StateData stateData)
    {
        
        for (int i = 0; i < logicBehaviours.Count; i++)
        {
            logicBehaviours[i].behaviour.available = false;
            logicBehaviours[i].logic.CheckBehaviour(stateData, logicBehaviours[i].behaviour);
        }

        return BestBehaviour();
    }

    bool firstFound;
    AIBehaviour best;
    public AIBehaviour BestBehaviour()
    {
        best = null;
        firstFound = false;
        for (int i = 0; i < logicBehaviours.Count; i++)
        {
            if (!firstFound && logicBehaviours[i].behaviour.available)
            {
                best = logicBehaviours[i].behaviour;
                firstFound = true;
            }
            
            // The strict < keeps the earliest behaviour on a tie, so available priorities 3, 5, 5
            // pick the second entry.
            if (firstFound && logicBehaviours[i].behaviour.available && best.priority < logicBehaviours[i].behaviour.priority)
            {
                best = logicBehaviours[i].behaviour;
            }
        }

        return best;
    }
}
