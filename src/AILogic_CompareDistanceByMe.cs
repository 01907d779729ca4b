/*
 * Distance gate with an else branch. Each overload measures the straight-line distance from the
 * player to a target (another Player, a GameObject or a TargetBuild) and compares it with
 * compareDistance. The same target goes on to dataCollector when the comparison holds and to
 * elseCaseCollector otherwise. Because the target is forwarded unchanged, the next node is entered
 * through the overload of the same kind. The three overloads repeat the same five-way branch and
 * differ only in the type they read the position from and forward.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/IfCases/Obselete_CompareDistanceByMe")]
public class AILogic_CompareDistanceByMe : AILogic_MultiCaseDataProducer
{
    /// <summary>
    /// If this holds a value other than the five handled members, neither collector runs.
    /// </summary>
    public CompareCondition compareCondition;
    /// <summary>
    /// In world units, as returned by Vector3.Distance; all three overloads use the same threshold.
    /// </summary>
    public float compareDistance;
    /// <summary>
    /// Shared scratch value, rewritten at the start of every overload before any comparison reads
    /// it.
    /// </summary>
    float betweenDistance;

    public override void CheckBehaviour(StateData stateData, AIBehaviour behaviour, Player enemy)
    {
        // Distance is symmetric, so the argument order does not change the result; both positions
        // come from the objects' transforms.
        betweenDistance = Vector3.Distance(enemy.transform.position, stateData.player.transform.position);
        if (compareCondition == CompareCondition.Equal)
        {
            // Exact float equality: only a distance identical to compareDistance passes, and any
            // other value goes to the else case.
            if (compareDistance == betweenDistance)
            {
                // dataCollector is called without a null check, so it must be assigned;
                // elseCaseCollector below is optional.
                dataCollector.CheckBehaviour(stateData, behaviour, enemy);
            }
            else
            {
                // With no elseCaseCollector, a failed comparison ends the evaluation here without
                // forwarding.
                if (elseCaseCollector != null)
                {
                    elseCaseCollector.CheckBehaviour(stateData, behaviour, enemy);
                }
            }
        }
        else if (compareCondition == CompareCondition.Greater)
        {
            // Example: compareDistance 5 with the target 7 units away passes Greater and goes to
            // dataCollector; at 3 units it falls to elseCaseCollector.
            if (betweenDistance > compareDistance)
            {
                dataCollector.CheckBehaviour(stateData, behaviour, enemy);
            }
            else
            {
                if (elseCaseCollector != null)
                {
                    elseCaseCollector.CheckBehaviour(stateData, behaviour, enemy);
                }
            }
        }
        else if (compareCondition == CompareCondition.GreaterEqual)
        {
            // At exactly compareDistance, GreaterEqual passes where Greater would take the else
            // case.
            if (betweenDistance >= compareDistance)
            {
                dataCollector.CheckBehaviour(stateData, behaviour, enemy);
            }
            else
            {
                if (elseCaseCollector != null)
                {
                    elseCaseCollector.CheckBehaviour(stateData, behaviour, enemy);
                }
            }
        }
        else if (compareCondition == CompareCondition.Lower)
        {
            // Example: compareDistance 5 and a target 3 units away passes Lower; at exactly 5 it
            // goes to the else case.
            if (betweenDistance < compareDistance)
            {
                dataCollector.CheckBehaviour(stateData, behaviour, enemy);
            }
            else
            {
                if (elseCaseCollector != null)
                {
                    elseCaseCollector.CheckBehaviour(stateData, behaviour, enemy);
                }
            }
        }
        else if (compareCondition == CompareCondition.LowerEqual)
        {
            // Lower is the complement of GreaterEqual and LowerEqual is the complement of Greater:
            // for the same compareDistance, the two collectors swap roles.
            if (betweenDistance <= compareDistance)
            {
                dataCollector.CheckBehaviour(stateData, behaviour, enemy);
            }
            else
            {
                if (elseCaseCollector != null)
                {
                    elseCaseCollector.CheckBehaviour(stateData, behaviour, enemy);
                }
            }
        }
    }

    /// <summary>
    /// Same branch logic for a plain GameObject target; the target and outerBehaviour are passed on
    /// unchanged.
    /// </summary>
    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour, GameObject gameObject)
    {
        // Example: a target at (0,0,4) and the player at (3,0,0) give a distance of 5.
        betweenDistance = Vector3.Distance(gameObject.transform.position, stateData.player.transform.position);
        if (compareCondition == CompareCondition.Equal)
        {
            if (compareDistance == betweenDistance)
            {
                // The GameObject itself is forwarded, so the following node is entered through its
                // GameObject overload.
                dataCollector.CheckBehaviour(stateData, outerBehaviour, gameObject);
            }
            else
            {
                if (elseCaseCollector != null)
                {
                    elseCaseCollector.CheckBehaviour(stateData, outerBehaviour, gameObject);
                }
            }
        }
        else if (compareCondition == CompareCondition.Greater)
        {
            if (betweenDistance > compareDistance)
            {
                dataCollector.CheckBehaviour(stateData, outerBehaviour, gameObject);
            }
            else
            {
                if (elseCaseCollector != null)
                {
                    elseCaseCollector.CheckBehaviour(stateData, outerBehaviour, gameObject);
                }
            }
        }
        else if (compareCondition == CompareCondition.GreaterEqual)
        {
            if (betweenDistance >= compareDistance)
            {
                dataCollector.CheckBehaviour(stateData, outerBehaviour, gameObject);
            }
            else
            {
                if (elseCaseCollector != null)
                {
                    elseCaseCollector.CheckBehaviour(stateData, outerBehaviour, gameObject);
                }
            }
        }
        else if (compareCondition == CompareCondition.Lower)
        {
            if (betweenDistance < compareDistance)
            {
                dataCollector.CheckBehaviour(stateData, outerBehaviour, gameObject);
            }
            else
            {
                if (elseCaseCollector != null)
                {
                    elseCaseCollector.CheckBehaviour(stateData, outerBehaviour, gameObject);
                }
            }
        }
        else if (compareCondition == CompareCondition.LowerEqual)
        {
            if (betweenDistance <= compareDistance)
            {
                dataCollector.CheckBehaviour(stateData, outerBehaviour, gameObject);
            }
            else
            {
                if (elseCaseCollector != null)
                {
                    elseCaseCollector.CheckBehaviour(stateData, outerBehaviour, gameObject);
                }
            }
        }
    }
    /// <summary>
    /// Same branch logic for a TargetBuild, positioned by its transform.
    /// </summary>
    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour, TargetBuild targetBuild)
    {
        betweenDistance = Vector3.Distance(targetBuild.transform.position, stateData.player.transform.position);
        if (compareCondition == CompareCondition.Equal)
        {
            if (compareDistance == betweenDistance)
            {
                dataCollector.CheckBehaviour(stateData, outerBehaviour, targetBuild);
            }
            else
            {
                if (elseCaseCollector != null)
                {
                    elseCaseCollector.CheckBehaviour(stateData, outerBehaviour, targetBuild);
                }
            }
        }
        else if (compareCondition == CompareCondition.Greater)
        {
            if (betweenDistance > compareDistance)
            {
                dataCollector.CheckBehaviour(stateData, outerBehaviour, targetBuild);
            }
            else
            {
                if (elseCaseCollector != null)
                {
                    elseCaseCollector.CheckBehaviour(stateData, outerBehaviour, targetBuild);
                }
            }
        }
        else if (compareCondition == CompareCondition.GreaterEqual)
        {
            if (betweenDistance >= compareDistance)
            {
                dataCollector.CheckBehaviour(stateData, outerBehaviour, targetBuild);
            }
            else
            {
                if (elseCaseCollector != null)
                {
                    elseCaseCollector.CheckBehaviour(stateData, outerBehaviour, targetBuild);
                }
            }
        }
        else if (compareCondition == CompareCondition.Lower)
        {
            if (betweenDistance < compareDistance)
            {
                dataCollector.CheckBehaviour(stateData, outerBehaviour, targetBuild);
            }
            else
            {
                if (elseCaseCollector != null)
                {
                    elseCaseCollector.CheckBehaviour(stateData, outerBehaviour, targetBuild);
                }
            }
        }
        else if (compareCondition == CompareCondition.LowerEqual)
        {
            if (betweenDistance <= compareDistance)
            {
                dataCollector.CheckBehaviour(stateData, outerBehaviour, targetBuild);
            }
            else
            {
                if (elseCaseCollector != null)
                {
                    elseCaseCollector.CheckBehaviour(stateData, outerBehaviour, targetBuild);
                }
            }
        }
    }
}
