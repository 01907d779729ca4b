/*
 * Base for player controllers. It holds the movement direction and the move flag, and when awoken
 * it creates one SkillSetter object per skill. It also wires the Player's die and spawn events and
 * the element level-up event to virtual handlers that subclasses override. Awake needs a Player
 * and an ElementLevelSetter_SingleChase on the same object, and subclasses must call it.
 * ArrivedDestination lets subclasses raise the arrival event.
 */
using System.Collections.Generic;
using IOUtils;
using UnityEngine;
public abstract class Controller : MonoBehaviour
{
    public Vector2 direction;
    public float degree;
    public Player player;
    [ReadOnly] public GameEvent EGameStarted;
    [ReadOnly] public GameEvent ECollectedPiece;
    [ReadOnly] public GameEventListener_Skill skillUsed;
    [ReadOnly] public List<SkillSetter> skillSetters;
    public bool enableToMove;
    public delegate void DOnArrivedDestination();
    public event DOnArrivedDestination EOnArrivedDestination;
    protected void Awake()
    {
        player = this.GetComponent<Player>();
        EGameStarted = new GameEvent();
        ECollectedPiece = new GameEvent();
        player.EOnDie += OnPlayerDie;
        player.EOnSpawn += OnPlayerRespawn;
        // An element level-up evolves the skills of that element.
        ElementLevelSetter_SingleChase elementLevelSetter = player.GetComponent<ElementLevelSetter_SingleChase>();
        // The element name is read when the event fires, so the handler gets the element that is
        // current at level-up.
        elementLevelSetter.EOnElementLevelUp += () => OnElementLevelUp(elementLevelSetter.chasingElementPoint.elementName);
        CreateSkillObjes(player.skills);
    }
    public void ArrivedDestination()
    {
        EOnArrivedDestination?.Invoke();
    }
    /// <summary>
    /// Replaces the list reference with a fresh one, and instantiates the skill prefab under
    /// player.body for each entry.
    /// </summary>
    public void CreateSkillObjes(List<Skill> skills)
    {
        skillSetters = new List<SkillSetter>();
        for(int i = 0; i < skills.Count; i++)
        {
            GameObject newWeapon = Instantiate(player.skillPrefab, player.body);
            SkillSetter skillSetter = newWeapon.GetComponent<SkillSetter>();
            skillSetter.SetSkill(player.skills[i],player);
            skillSetters.Add(skillSetter);
        }
    }
    public void UnableToMove()
    {
        enableToMove = false;
    }
    public void EnableToMove()
    {
        enableToMove = true;
    }
    /// <summary>
    /// Stores a unit vector; a zero input stays zero, which is how callers stop movement.
    /// </summary>
    public void OnDirectionChanged(Vector3 newDirection)
    {
        direction = (Vector2)newDirection.normalized;
    }
    // EVENT METHODS
    public virtual void KilledPlayer() {}
    public virtual Player GetChasingPlayer() { return null; }
    public virtual AIState GetCurrentState() { return AIState.Idle; }
    public virtual void OnCollectedPiece(Piece piece)
    {
    }
    public virtual void OnPlayerDie(GameObject player)
    {
        direction = Vector2.zero;
    }
    public virtual void OnPlayerRespawn(Spawnable spawnable)
    {
    }
    public virtual void OnPlayerStart()
    {
    }
    public virtual void OnElementLevelUp(StringVariable elementType)
    {
    }
    /// <summary>
    /// Only skills that have a next evolution qualify, so a fully evolved skill is never re-set on
    /// level-up.
    /// </summary>
    protected List<SkillSetter> FindSettersForElement(StringVariable elementType)
    {
        List<SkillSetter> setters = new List<SkillSetter>();
        for(int i = 0; i < skillSetters.Count; i++)
        {
            if(skillSetters[i].skill.skillElementType == elementType && skillSetters[i].skill.nextEvolution != null)
            {
                setters.Add(skillSetters[i]);
            }
        }
        return setters;
    }
}
