/*
 * Ends a chain by committing a move: every overload reduces its argument to a position, then the
 * Vector3 overload sets the configured behaviour, stores the target and the unit direction to it,
 * and marks the behaviour available. That flag is what stops the ForEvery loops from trying
 * further candidates.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/Behaviours/GoPosition")]

    public class AILogic_GoPosition : AILogic_BehaviourCase
    {
        public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour, GameObject gameObject)
        {
            CheckBehaviour(stateData, outerBehaviour, gameObject.transform.position);
        }
        /// <summary>
        /// Pieces, drops and target builds are all reached through their transform position.
        /// </summary>
        public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour, Piece piece)
        {
            CheckBehaviour(stateData, outerBehaviour, piece.transform.position);
        }

        public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour, Drop drop)
        {
            CheckBehaviour(stateData, outerBehaviour, drop.transform.position);
        }

        public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour, TargetBuild targetBuild)
        {
            CheckBehaviour(stateData, outerBehaviour, targetBuild.transform.position);
        }
        public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour, Vector3 position)
        {
            outerBehaviour.SetAIBehaviour(aibehaviour);
            outerBehaviour.targetPosition = position;
            // Normalised so only the heading is kept; a target at the player's position gives a
            // zero vector.
            outerBehaviour.targetDirection = (position - stateData.player.transform.position).normalized;
            outerBehaviour.available = true;
        }
    }
