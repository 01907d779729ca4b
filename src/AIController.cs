/*
 * Drives a computer-controlled player. On a fixed think interval it asks its AIUser for a
 * behaviour based on the current state data, hands that behaviour to an AIBehaviourController, and
 * may fire a matching skill. Every frame it turns the current behaviour's state into a movement
 * direction on the base Controller. Skill logics are registered with the AIUser as skills are
 * added, and swapped out when an element level-up evolves skills. SetBehaviour(AIBehaviour) must
 * run before Update or the start handlers, since all of them read
 * behaviourController.currentBehaviour.
 */
using System.Collections;
using System.Collections.Generic;
using IOUtils;
using UnityEngine;

public class AIController : Controller
{
    public AIUser ai;
    public AIBehaviour defaultBehaviour;
    public AIBehaviourController behaviourController;
    public PlayerStateSetter stateSetter;
    public bool think;
    float timer;
    RaycastHit2D hit;
    StateData stateData;
    AIBehaviour newBehaviour;
    bool behaviourChanged;
    void Awake()
    {
        base.Awake();
        stateSetter = GetComponentInChildren<PlayerStateSetter>();
    }
    /// <summary>
    /// Re-enabling during a running game restarts the default behaviour and thinking; before the
    /// game has started nothing happens here.
    /// </summary>
    void OnEnable()
    {
        if(player.gameStarted)
            OnPlayerStart();
    }
    public override Player GetChasingPlayer()
    {
        return behaviourController.currentBehaviour.targetPlayer;
    }
    public override AIState GetCurrentState()
    {
        return behaviourController.currentBehaviour.aiState;
    }
    /// <summary>
    /// Keeps a copy of the given behaviour as the default that start and respawn reset to. Each
    /// call adds a new AIBehaviourController component, and it is started on the passed object
    /// itself, not on the copy.
    /// </summary>
    public void SetBehaviour(AIBehaviour defaultBehaviour)
    {
        this.defaultBehaviour = new AIBehaviour(defaultBehaviour);
        behaviourController = (AIBehaviourController)this.gameObject.AddComponent(typeof(AIBehaviourController));
        behaviourController.controller = this;
        behaviourController.Set(defaultBehaviour);
    }

    /// <summary>
    /// Registers every skill's logics with the AIUser, then passes the whole skillSetters list to
    /// the state setter.
    /// </summary>
    public void AddAllSkillLogicsToAI()
    {
        for(int i = 0; i < player.skills.Count; i++)
            AddSkillLogicsToAI(player.skills[i]);
        stateSetter.OnWeaponAttached(skillSetters);
    }
    public void AddSkillLogicsToAI(Skill newSkill)
    {
        for(int i = 0; i < newSkill.skillLogics.Count; i++)
            ai.OnNewLogicAdd(newSkill.skillLogics[i]);
    }
    /// <summary>
    /// The skill is looked up in player.skills by name; a name that is not present gives index -1,
    /// which is out of range.
    /// </summary>
    public void RemoveLogicsFromAI(Skill skill)
    {
        int index = player.skills.FindIndex(o => o.skillName == skill.skillName);
        for(int i = 0; i < player.skills[index].skillLogics.Count; i++)
            ai.logicBehaviours.RemoveAll(o => o.logic == player.skills[index].skillLogics[i]);
    }
    void Update()
    {
        if(think)
        {
            // Example: with thinkTime 0.5 at 60 frames per second, Thinker runs about every 30
            // frames, and the timer restarts from 0, dropping any overshoot.
            timer += Time.deltaTime;
            if(timer >= ai.thinkTime)
            {
                timer = 0;
                Thinker();
            }
        }

        // Chase states head straight for the target until closer than chaseDistance, then stand
        // still.
        if(behaviourController.currentBehaviour.aiState == AIState.ChasingTheEnemy || behaviourController.currentBehaviour.aiState == AIState.AttackingAndChasingTheEnemy)
        {
            if(Vector3.Distance(behaviourController.currentBehaviour.targetPlayer.transform.position, this.transform.position) > behaviourController.currentBehaviour.chaseDistance){
                OnDirectionChanged((behaviourController.currentBehaviour.targetPlayer.transform.position - this.transform.position).normalized);
            }
            else{
                OnDirectionChanged(Vector3.zero);
            }
        }
        else if(behaviourController.currentBehaviour.aiState == AIState.GoingDrop)
        {
            OnDirectionChanged((behaviourController.currentBehaviour.targetDrop.transform.position - this.transform.position).normalized);
            // Arriving within 0.05 units raises the arrival event and resets targetPosition to a
            // random point on the unit circle around the world origin.
            if(Vector3.Distance(this.transform.position, behaviourController.currentBehaviour.targetDrop.transform.position) < 0.05f)
            {
                this.ArrivedDestination();
                behaviourController.currentBehaviour.targetPosition = (Quaternion.Euler(0f,0f,Random.Range(0f,360f)) * Vector3.right);
            }
        }
        else{
            // Other states move either along a fixed direction or toward targetPosition, with the
            // same 0.05 arrival rule and random reset.
            if(behaviourController.currentBehaviour.moveType == MoveType.MoveByDirection)
            {
                OnDirectionChanged(behaviourController.currentBehaviour.targetDirection.normalized);
            }
            else if(behaviourController.currentBehaviour.moveType == MoveType.MoveByPosition)
            {
                OnDirectionChanged((behaviourController.currentBehaviour.targetPosition - this.transform.position).normalized);
                if(Vector3.Distance(this.transform.position,behaviourController.currentBehaviour.targetPosition) < 0.05f)
                {
                    this.ArrivedDestination();
                    behaviourController.currentBehaviour.targetPosition = (Quaternion.Euler(0f,0f,Random.Range(0f,360f)) * Vector3.right);
                }
            }
        }
    }
    /// <summary>
    /// One think step: state data built from the game and life times goes to the AIUser, and a null
    /// answer keeps the current behaviour.
    /// </summary>
    void SetBehaviour()
    {
        stateData = stateSetter.GetStateData(player.gameTime, player.lifeTime);
        newBehaviour = ai.CheckNewState(stateData);
        if(newBehaviour == null)
            return;
        behaviourChanged = behaviourController.AttemptToChangeBehaviour(newBehaviour);
        // A skill is used only when the change was accepted and the new state attacks, or when it
        // heads to a drop with a skill named.
        if(behaviourChanged)
        if(behaviourController.currentBehaviour.aiState == AIState.Attacking ||
        behaviourController.currentBehaviour.aiState == AIState.AttackingAndChasingTheEnemy ||
        (behaviourController.currentBehaviour.aiState == AIState.GoingDrop && (behaviourController.currentBehaviour.useSkill != null)))
            UseSkill();
    }
    /// <summary>
    /// Every setter whose skill name equals the behaviour's useSkill fires, either at once or after
    /// a random delay between the behaviour's min and max.
    /// </summary>
    void UseSkill()
    {
        for(int i = 0; i < skillSetters.Count; i++)
        {
            if(skillSetters[i].skill.skillName == behaviourController.currentBehaviour.useSkill)
            {
                if(!behaviourController.currentBehaviour.useDelayTime){
                    skillSetters[i].UseSkill();
                }
                else{
                    StartCoroutine(UseSkillAfterDelay(skillSetters[i],Random.Range(behaviourController.currentBehaviour.skillDelayTime_Min,behaviourController.currentBehaviour.skillDelayTime_Max)));
                }
            }
        }
    }
    /// <summary>
    /// After the wait the skill fires only if the behaviour controller is still locked; otherwise
    /// the delayed use is dropped.
    /// </summary>
    IEnumerator UseSkillAfterDelay(SkillSetter skillSetter, float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        if(behaviourController.locked)
            skillSetter.UseSkill();
    }
    void Thinker()
    {
        SetBehaviour();
        behaviourController.lockerTimer += ai.thinkTime;
    }
    public override void OnPlayerStart()
    {
        behaviourController.Set(defaultBehaviour);
        StartThinker();
    }
    public void StartThinker()
    {
        think = true;
    }
    /// <summary>
    /// Resetting timer makes the first think come a full interval after thinking restarts.
    /// </summary>
    public void StopThinker()
    {
        think = false;
        timer = 0;
    }
    // event methods
    public override void OnCollectedPiece(Piece piece)
    {
        this.ECollectedPiece.Raise();
    }
    public override void OnPlayerDie(GameObject player)
    {
        base.OnPlayerDie(player);
        StopThinker();
    }
    /// <summary>
    /// Restores the default behaviour; OnPlayerStart then sets it again and resumes thinking.
    /// </summary>
    public override void OnPlayerRespawn(Spawnable spawnable)
    {
        base.OnPlayerRespawn(spawnable);
        behaviourController.Set(defaultBehaviour);
        OnPlayerStart();
        
    }
    /// <summary>
    /// Old logics are removed while setter.skill still holds the old skill, because the lookup goes
    /// by that skill's name. Only then is the skill replaced by its next evolution and the new
    /// logics added.
    /// </summary>
    public override void OnElementLevelUp(StringVariable elementType)
    {
        List<SkillSetter> setters = FindSettersForElement(elementType);
        for(int i = 0; i < setters.Count; i++)
        {
            RemoveLogicsFromAI(setters[i].skill);
            setters[i].RemoveOldSkillProperties();
            setters[i].SetSkill(setters[i].skill.nextEvolution,player);
            AddSkillLogicsToAI(setters[i].skill);
        }
    }
}
