/*
 * Decides whether the player may move by counting active movement blockers. Prohibitor effects and
 * the start of a toss add one, and their end or removal subtracts one. Every change is rechecked:
 * a positive count raises EOnUnableToMove, otherwise EOnEnableToMove, and Awake wires both events
 * to the player. Respawn resets the count to zero.
 */
using System.Collections.Generic;
using UnityEngine;

public class MoveAbilitySetter : MonoBehaviour
{
    //0 => no prohibitors | 1 or more => there are prohibitors(prohibit ++, dispel --)
    [ReadOnly] public int moveProhibitorCount;
    
    public Player player;
    public EffectSetter effectSetter;
    public TossingSetter tossingSetter;
    /// <summary>
    /// Holds the effect runners currently blocking movement, so a dispel can find and remove them.
    /// </summary>
    public List<EffectRunner> prohibitors;
    
    public delegate void DEnableToMove();
    public event DEnableToMove EOnEnableToMove;

    public delegate void DUnableToMove(bool createText);
    public event DUnableToMove EOnUnableToMove;


    public void EnableToMove()
    {
        moveProhibitorCount--;
        CheckEnableToMove(false);
    }

    public void UnableToMove(bool createText)
    {
        moveProhibitorCount++;
        CheckEnableToMove(createText);
    }

    public void CheckEnableToMove(bool createText)
    {
        // Both branches stop the body unless a toss is running, so a toss keeps its velocity.
        if (moveProhibitorCount > 0)
        {
            EOnUnableToMove(createText);
            if (!tossingSetter.onTossing)
            {
                player.rgbd.velocity = Vector2.zero;
            }
        }
        else
        {
            // Clamping here keeps extra EnableToMove calls from leaving a negative count. Example:
            // a count of 0 decremented to -1 is set back to 0, so the next blocker brings it to 1
            // and blocks again.
            moveProhibitorCount = 0;
            EOnEnableToMove();
            if (!tossingSetter.onTossing)
            {
                player.rgbd.velocity = Vector2.zero;
            }
        }
    }

    private void Awake()
    {
        prohibitors = new List<EffectRunner>();
        effectSetter.EOnMoveProhibitor+=OnMoveProhibitor;
        effectSetter.EOnRemoveMoveAndAttackProhibitor += OnRemoveProhibitors;
        effectSetter.EOnRemoveMoveProhibitior += OnRemoveProhibitors;
        EOnEnableToMove += player.EnableToMove;
        EOnUnableToMove += player.UnableToMove;
        tossingSetter.EOnTossed += UnableToMove;
        tossingSetter.EOnTossedEnd += EnableToMove;
        player.EOnSpawn += OnPlayerRespawn;
        
    }

    public void OnMoveProhibitor(EffectRunner effectRunner,Prohibitor source,bool value)
    {
        if (value==false)
        {
            EnableToMove();
            prohibitors.Remove(effectRunner);
        }
        else
        {
            // Prohibitors flagged dontShowText block movement without asking for on-screen text.
            if (source.dontShowText)
            {
                UnableToMove(false);
            }
            else
            {
                UnableToMove(true);
            }
            
            prohibitors.Add(effectRunner);

        }
    }

    /// <summary>
    /// Removal goes through effectSetter, which calls back into OnMoveProhibitor and takes the entry
    /// out, so the list is walked from its end.
    /// </summary>
    public void OnRemoveProhibitors(EffectRunner effectRunner)
    {
        for (int a = prohibitors.Count - 1; a >= 0; a--)
        {
            if (!prohibitors[a].effect.permanent)
            {
                effectSetter.OnRemoveEffect(prohibitors[a]);
            }
        }
    }

    public void OnPlayerRespawn(IOUtils.Spawnable spawnable)
    {
        // Resetting to zero and rechecking lifts every blocker at once and raises EOnEnableToMove.
        moveProhibitorCount = 0;
        CheckEnableToMove(false);
    }
}
