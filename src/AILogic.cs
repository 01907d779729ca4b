/*
 * Defines the logic assets an AI uses to fill in a behaviour. AILogic offers one CheckBehaviour
 * overload per kind of context (none, an index, a skill object, a player, a direction, a piece, a
 * game object, a drop, a build). Each overload only logs an error until a subclass overrides it.
 * Producer classes hold a dataCollector, and sometimes an elseCaseCollector, to pass calls on to.
 * Behaviour cases copy their template AIBehaviour into the caller's behaviour, set its targets
 * from the context and mark it available.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Each overload is its own virtual method, so a subclass must override the exact overload its
/// caller invokes; any other overload still ends in the error log.
/// </summary>
public abstract class AILogic : ScriptableObject
{
    public virtual void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour)
    {
        Debug.Log("<color=red>ERROR: There is no function definition for AILogic you used</color>");
    }

    public virtual void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour, int no)
    {
        Debug.Log("<color=red>ERROR: There is no function definition for AILogic you used</color>");
    }

    public virtual void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour,
        SkillObjeController skillObject)
    {
        Debug.Log("<color=red>ERROR: There is no function definition for AILogic you used</color>");
    }

    public virtual void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour,
        Player player)
    {
        Debug.Log("<color=red>ERROR: There is no function definition for AILogic you used</color>");
    }

    public virtual void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour,
        Vector3 direction)
    {
        Debug.Log("<color=red>ERROR: There is no function definition for AILogic you used</color>");
    }

    public virtual void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour,
        Piece piece)
    {
        Debug.Log("<color=red>ERROR: There is no function definition for AILogic you used</color>");
    }
    
    public virtual void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour,
        GameObject gameObject)
    {
        Debug.Log("<color=red>ERROR: There is no function definition for AILogic you used</color>");
    }
    
    public virtual void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour,
        Drop drop)
    {
        Debug.Log("<color=red>ERROR: There is no function definition for AILogic you used</color>");
    }
    
    public virtual void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour,
        TargetBuild targetBuild)
    {
        Debug.Log("<color=red>ERROR: There is no function definition for AILogic you used</color>");
    }
}

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/LogicBase")]
public class AILogic_Base : AILogic_DataProducer
{
    /// <summary>
    /// Forwards using the overload with no extra context; when dataCollector is missing, the call
    /// does nothing.
    /// </summary>
    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour)
    {
        if (dataCollector != null)
        {
            dataCollector.CheckBehaviour(stateData, outerBehaviour);
        }
    }
}


public class AILogic_SkillUser : AILogic
{
    public StringVariable skillName;
}

public class AILogic_MultiCaseDataProducer : AILogic_DataProducer
{
    public AILogic elseCaseCollector;
}

public class AILogic_SkillDataProducer : AILogic
{
    public AILogic dataCollector;
    public StringVariable skillName;
}

public class AILogic_SkillMultiCaseDataProducer : AILogic_SkillDataProducer
{
    public AILogic elseCaseCollector;
}

public class AILogic_DataProducer : AILogic
{
    public AILogic dataCollector;
}

/// <summary>
/// Base for the cases that end a chain: aibehaviour is the template copied into the caller's
/// behaviour before the targets are written.
/// </summary>
public class AILogic_BehaviourCase : AILogic
{
    public AIBehaviour aibehaviour;
}

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/Behaviours/ChaseTheEnemy")]
public class AIBehaviour_ChaseTheEnemy : AILogic_BehaviourCase
{
    /// <summary>
    /// Direction is the unit vector from this player to the enemy: a player at (0,0,0) and an enemy
    /// at (3,4,0) give (0.6,0.8,0).
    /// </summary>
    public override void CheckBehaviour(StateData stateData, AIBehaviour behaviour, Player enemy)
    {
        behaviour.SetAIBehaviour(aibehaviour);

        behaviour.targetDirection = (enemy.transform.position - stateData.player.transform.position)
            .normalized;
        behaviour.targetPlayer = enemy;
        behaviour.available = true;
    }
}

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/Behaviours/GoClosestsSafePlace")]
public class AIBehaviour_GoClosestsSafePlace : AILogic_BehaviourCase
{
    public LayerMask nonWalkableLayer;
    /// <summary>
    /// Scratch values stored on the asset instead of as locals; each call overwrites them before
    /// reading them.
    /// </summary>
    private Vector3 playerPos;

    private List<Transform> closestsSafePlaces;

    private RaycastHit2D hit;

    /// <summary>
    /// Sorts the skill object's safe places by straight-line distance from the player and takes the
    /// nearest one whose line from the player hits nothing on nonWalkableLayer. If every line is
    /// blocked, or the list is empty, the behaviour is left untouched and available is not set.
    /// </summary>
    public override void CheckBehaviour(StateData stateData, AIBehaviour behaviour, SkillObjeController skillObject)
    {
        playerPos = stateData.player.transform.position;
        closestsSafePlaces = System.Linq.Enumerable.ToList(
            System.Linq.Enumerable.OrderBy(skillObject.safePlaces,
                (x => Vector2.Distance(playerPos, x.transform.position))));

        for (int i = 0; i < closestsSafePlaces.Count; i++)
        {
            hit = Physics2D.Linecast(playerPos, closestsSafePlaces[i].transform.position, nonWalkableLayer);
            if (hit.collider == null)
            {
                behaviour.SetAIBehaviour(aibehaviour);
                // targetDirection is the unit vector toward the chosen place, and targetPosition
                // is the place itself.
                behaviour.targetDirection =
                    (closestsSafePlaces[i].position - stateData.player.transform.position).normalized;
                behaviour.targetPosition = closestsSafePlaces[i].position;

                behaviour.available = true;
                return;
            }
        }
    }
}

[CreateAssetMenuAttribute(menuName = "IOUtils/AI/Logics/Behaviours/Idle")]
public class AIBehaviour_Idle : AILogic_BehaviourCase
{
    /// <summary>
    /// Copies the template and sets the direction to zero.
    /// </summary>
    public override void CheckBehaviour(StateData stateData, AIBehaviour behaviour)
    {
        behaviour.SetAIBehaviour(aibehaviour);
        behaviour.targetDirection = Vector3.zero;
        behaviour.available = true;
    }
}

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/Behaviours/RunAwayFromEnemy")]
public class AIBehaviour_RunAwayFromEnemy : AILogic_BehaviourCase
{
    /// <summary>
    /// Heads straight away from the first entry of enemiesOnArea, which must not be empty: a player
    /// at (0,0,0) and an enemy at (3,4,0) give (-0.6,-0.8,0).
    /// </summary>
    public override void CheckBehaviour(StateData stateData, AIBehaviour behaviour)
    {
        behaviour.SetAIBehaviour(aibehaviour);
        behaviour.targetDirection = (stateData.player.transform.position -
                                     stateData.enemiesOnArea[0].transform.position)
            .normalized;
        behaviour.available = true;
    }
}

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/Behaviours/FarmClosestsPieceInRange")]
public class AILogic_FarmPiece_AtZero : AILogic_BehaviourCase
{
    /// <summary>
    /// Targets the first entry of piecesOnArea, which must not be empty, and sets both its position
    /// and the unit vector toward it.
    /// </summary>
    public override void CheckBehaviour(StateData stateData, AIBehaviour behaviour)
    {
        behaviour.SetAIBehaviour(aibehaviour);
        behaviour.targetPosition = stateData.piecesOnArea[0].transform.position;
        behaviour.targetDirection = (stateData.piecesOnArea[0].transform.position - stateData.player.transform.position)
            .normalized;
        behaviour.available = true;
    }
}

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/Behaviours/GoDirection")]
public class AILogic_GoDirection : AILogic_BehaviourCase
{
    /// <summary>
    /// Uses the given direction as it is, without normalising it.
    /// </summary>
    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour,
        Vector3 direction)
    {
        outerBehaviour.SetAIBehaviour(aibehaviour);
        outerBehaviour.targetDirection = direction;
        outerBehaviour.available = true;
    }
}

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/Behaviours/GoDrop")]
public class AILogic_GoDrop : AILogic_BehaviourCase
{
    /// <summary>
    /// Stores the drop itself as well as its position and direction, because AIBehaviourController
    /// hooks BreakLock to this drop's collection event when the state is GoingDrop.
    /// </summary>
    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour, Drop drop)
    {
        outerBehaviour.SetAIBehaviour(aibehaviour);
        outerBehaviour.targetDrop = drop;
        outerBehaviour.targetDirection = (drop.transform.position - stateData.player.transform.position).normalized;
        outerBehaviour.targetPosition = drop.transform.position;
        outerBehaviour.available = true;
    }
}
