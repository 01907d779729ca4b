/*
 * Holds the behaviour an AI is running and decides whether a proposed behaviour may replace it.
 * AIBehaviour bundles a state, a priority, lock settings, skill and movement options and runtime
 * targets, and LogicBehaviour pairs one with a logic asset. The controller passes each change
 * through the current behaviour's locker. It then moves a BreakLock handler onto the game event
 * that should end the new lock: a skill use, an attack-usage unlock, arrival at a destination, a
 * target player's death or a drop's collection.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LogicBehaviour
{
    public AILogic logic;
    public AIBehaviour behaviour;

    public LogicBehaviour(AILogic logic, AIBehaviour behaviour)
    {
        this.logic = logic;
        this.behaviour = behaviour;
    }
}

[System.Serializable]
public class AIBehaviour
{
    public AIState aiState;

    public int priority;

    [SerializeField] public BehaviourLocker behaviourLocker;

    public StringVariable useSkill;
    public bool useDelayTime;
    public float skillDelayTime_Min;
    public float skillDelayTime_Max;
    
    public MoveType moveType;
    public float chaseDistance;

    [ReadOnly] public Player targetPlayer;
    
    [ReadOnly] public Vector3 targetPosition;
    
    [ReadOnly] public Vector3 targetDirection;

    [ReadOnly] public Drop targetDrop;
    
    /// <summary>
    /// Logic cases set this to true after filling the behaviour in; neither copy routine touches
    /// it, so it survives SetAIBehaviour.
    /// </summary>
    [ReadOnly] public bool available;

    public AIBehaviour()
    {
    }

    /// <summary>
    /// Copies every setting and target field except available, which keeps the bool default of
    /// false.
    /// </summary>
    public AIBehaviour(AIBehaviour behaviour)
    {
        aiState = behaviour.aiState;
        priority = behaviour.priority;
        targetDirection = behaviour.targetDirection;
        targetPlayer = behaviour.targetPlayer;
        behaviourLocker = behaviour.behaviourLocker;
        useSkill = behaviour.useSkill;
        moveType = behaviour.moveType;
        targetDrop = behaviour.targetDrop;
        chaseDistance = behaviour.chaseDistance;
        targetPosition = behaviour.targetPosition;
        useDelayTime = behaviour.useDelayTime;
        skillDelayTime_Min = behaviour.skillDelayTime_Min;
        skillDelayTime_Max = behaviour.skillDelayTime_Max;
    }

    /// <summary>
    /// Overwrites the same fields the copy constructor takes, again leaving available alone; since
    /// the source's targets are copied too, callers set their own targets after this call.
    /// </summary>
    public void SetAIBehaviour(AIBehaviour behaviour)
    {
        aiState = behaviour.aiState;
        priority = behaviour.priority;
        targetDirection = behaviour.targetDirection;
        targetPlayer = behaviour.targetPlayer;
        behaviourLocker = behaviour.behaviourLocker;
        useSkill = behaviour.useSkill;
        chaseDistance = behaviour.chaseDistance;
        moveType = behaviour.moveType;
        targetDrop = behaviour.targetDrop;
        targetPosition = behaviour.targetPosition;
        useDelayTime = behaviour.useDelayTime;
        skillDelayTime_Min = behaviour.skillDelayTime_Min;
        skillDelayTime_Max = behaviour.skillDelayTime_Max;
    }
}

public class AIBehaviourController : MonoBehaviour
{
    
    public Controller controller;
    
    public Dictionary<string, AIBehaviour> behaviours;
    
    [ReadOnly] public AIBehaviour currentBehaviour;
    
    [ReadOnly] public bool locked;
    [ReadOnly] public float lockerTimer;

    /// <summary>
    /// The working behaviour is created here, so Set and AttemptToChangeBehaviour must not run
    /// before this component wakes.
    /// </summary>
    private void Awake()
    {
        currentBehaviour = new AIBehaviour();
        locked = false;
        lockerTimer = 0;
    }

    /// <summary>
    /// Copies a starting behaviour in without changing locked, lockerTimer or any event
    /// subscription.
    /// </summary>
    public void Set(AIBehaviour defaultBehaviour)
    {
        currentBehaviour.SetAIBehaviour(defaultBehaviour);
    }

    // Change behaviour if current does not have lock.
    // If behaviour accepted, returns true.
    public bool AttemptToChangeBehaviour(AIBehaviour newBehaviour)
    {
        if (CheckBehaviourChange(newBehaviour))
        {
            #region RemoveLockConditions

            // Unhook BreakLock from the outgoing behaviour's event before SetAIBehaviour replaces
            // targetPlayer and targetDrop; otherwise the handler would stay on the old target.
            // Only the first matching branch runs, in this order: attack states, then
            // MoveByPosition, then chasing, then GoingDrop. This order must mirror the subscribing
            // block below.
            if (currentBehaviour.aiState == AIState.Attacking ||
                currentBehaviour.aiState == AIState.AttackingAndChasingTheEnemy)
            {
                if (currentBehaviour.behaviourLocker?.lockType == LockType.UnbreakableUntil_Action)
                {
                    controller.player.skillController.EOnSkillUsed -= BreakLock;
                }
                else if (currentBehaviour.behaviourLocker?.lockType ==
                         LockType.UnbreakableUntil_CharacterAttackAnimationEnd)
                {
                    controller.player.skillController.ESkillUsageUnlocked -= BreakLock;
                }
            }
            else if (currentBehaviour.moveType == MoveType.MoveByPosition)
            {
                controller.EOnArrivedDestination -= BreakLock;
            }
            else if (currentBehaviour.aiState == AIState.ChasingTheEnemy ||
                     currentBehaviour.aiState == AIState.AttackingAndChasingTheEnemy)
            {
                currentBehaviour.targetPlayer.EOnDie -= BreakLock;
            }
            else if (currentBehaviour.aiState == AIState.GoingDrop)
            {
                currentBehaviour.targetDrop.EOnDropCollected -= BreakLock;
            }

            #endregion

            currentBehaviour.SetAIBehaviour(newBehaviour);

            #region AddLockConditions

            // Hook BreakLock to the event that ends the new lock, using the same branch order.
            // Attack states with any other lock type hook nothing, so only the timer and locker
            // rules in CheckBehaviourChange can release them.
            if (currentBehaviour.aiState == AIState.Attacking ||
                currentBehaviour.aiState == AIState.AttackingAndChasingTheEnemy)
            {
                if (currentBehaviour.behaviourLocker?.lockType == LockType.UnbreakableUntil_Action)
                {
                    controller.player.skillController.EOnSkillUsed += BreakLock;
                }
                else if (currentBehaviour.behaviourLocker?.lockType ==
                         LockType.UnbreakableUntil_CharacterAttackAnimationEnd)
                {
                    controller.player.skillController.ESkillUsageUnlocked += BreakLock;
                }
            }
            else if (currentBehaviour.moveType == MoveType.MoveByPosition)
            {
                controller.EOnArrivedDestination += BreakLock;
            }
            else if (currentBehaviour.aiState == AIState.ChasingTheEnemy ||
                     currentBehaviour.aiState == AIState.AttackingAndChasingTheEnemy)
            {
                currentBehaviour.targetPlayer.EOnDie += BreakLock;
            }
            else if (currentBehaviour.aiState == AIState.GoingDrop)
            {
                currentBehaviour.targetDrop.EOnDropCollected += BreakLock;
            }
            
            #endregion
            
            // Every accepted change restarts the lock window and sets locked, even when no event
            // was hooked.
            lockerTimer = 0;
            locked = true;
            return true;
        }

        return false;
    }

    /// <summary>
    /// With no lock or no locker, any change passes. Once lockerTimer reaches lockTime the window
    /// is over and any change passes. Inside the window the lock type decides. With
    /// BreakIfPriorityHigher and a current priority of 2, a new priority of 3 passes and a new 2 is
    /// refused, because a tie does not break the lock.
    /// </summary>
    private bool CheckBehaviourChange(AIBehaviour newBehaviour)
    {
        if (!locked || currentBehaviour.behaviourLocker == null)
        {
            return true;
        }

        if (currentBehaviour.behaviourLocker.lockTime > lockerTimer)
        {
            switch (currentBehaviour.behaviourLocker.lockType)
            {
                case LockType.Unbreakable:
                    return false;

                case LockType.BreakIfPriorityHigher:
                    return currentBehaviour.priority < newBehaviour.priority;

                case LockType.BreakForSpecialStates:
                    // Only states listed in the locker's specialStates get through, whatever their
                    // priority.
                    return currentBehaviour.behaviourLocker.specialStates.Contains(newBehaviour.aiState);

                case LockType.UnbreakableUntil_Action:
                    return false; // caught by event
                case LockType.UnbreakableUntil_CharacterAttackAnimationEnd:
                    return false; // caught by event

                case LockType.UnbreakableUntil_Action_Or_SpecialState:
                    return currentBehaviour.behaviourLocker.specialStates.Contains(newBehaviour.aiState);


                // Both tests must hold: against priority 2, a new priority 3 in a listed state
                // passes, while a new 3 in an unlisted state is refused.
                case LockType.UnbreakableUntil_Action_Or_SpecialState_And_HigherPriority:
                    return (currentBehaviour.priority < newBehaviour.priority)
                           && currentBehaviour.behaviourLocker.specialStates.Contains(newBehaviour.aiState);

                // Lock types without a case here never block a change.
                default:
                    return true;
            }
        }

        return true;
    }

    /// <summary>
    /// The three overloads let the same release be attached to events with different signatures;
    /// each one only clears locked and leaves lockerTimer and subscriptions as they are.
    /// </summary>
    public void BreakLock()
    {
        locked = false;
    }

    public void BreakLock(GameObject player)
    {
        locked = false;
    }

    public void BreakLock(Drop source)
    {
        locked = false;
    }
}
