/*
 * Runs the lifetime of one pooled skill object and reports it through events. SetSkillObject binds
 * the owning player, subscribes to its death and hands the player to every child Effector. Each
 * enable raises the activation event and restarts the timer. Update disables the object once
 * liveTime elapses. Every disable, whether from the timeout, DestroySkillObject or player death,
 * raises the die event and restores the child AnimatorTransforms. On player death the object
 * either keeps running or is disabled, depending on skillBehaviourWhenPlayerDie.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillObjeController : MonoBehaviour
{
  public delegate void DOnSkillObjeDie(SkillObjeController source);
  public event DOnSkillObjeDie EOnSkillObjeDie;

  public delegate void DOnSkillObjeActivated(SkillObjeController source);
  public event DOnSkillObjeActivated EOnSkillObjeActivated;

  public delegate void DOnSkillHitPlayer();
  public event DOnSkillHitPlayer EOnSkillHitPlayer;

  [ReadOnly] public Player player;
  public Transform skillObje;
  public float liveTime;
  public Effector[] effectors;
  public List<Transform> safePlaces;
  public Collider2D rangeCollider;
  public SkillBehaviourWhenPlayerDie skillBehaviourWhenPlayerDie;
  [ReadOnly] public AnimatorTransform[] animatorTransforms;
  private float timer;

  void Awake()
  {
    // Gathered once in Awake, so AnimatorTransforms added to children later are not restored by
    // OnDisable.
    animatorTransforms = GetComponentsInChildren<AnimatorTransform>();
    for(int a = 0; a < animatorTransforms.Length; a++)
    {
      animatorTransforms[a].Set();
    }
  }
  public void SetSkillObject(Player player)
  {
    this.player = player;
    player.EOnDie += OnPlayerDie;
    SetEffectors();
  }

  void OnDisable()
  {
    if(EOnSkillObjeDie != null) EOnSkillObjeDie(this);
    for(int a = 0; a < animatorTransforms.Length; a++)
    {
      animatorTransforms[a].SetDefault();
    }
  }

  void Update()
  {
    timer += Time.deltaTime;
    if(timer >= liveTime)
    {
      gameObject.SetActive(false);
    }
  }

  public void DestroySkillObject()
  {
    gameObject.SetActive(false);
  }

  void OnEnable()
  {
    if(EOnSkillObjeActivated != null) EOnSkillObjeActivated(this);
    timer = 0;
  }

  public void SetEffectors()
  {
    effectors = GetComponentsInChildren<Effector>();
    for(int a = 0; a < effectors.Length; a++)
    {
      effectors[a].SetEffector(player, null, null);
    }
  }

  public void OnPlayerDie(GameObject source)
  {
    // Any value other than Continue or DestroyObject falls through and does nothing.
    if(skillBehaviourWhenPlayerDie == SkillBehaviourWhenPlayerDie.Continue)
    {
      return;
    }
    else if(skillBehaviourWhenPlayerDie == SkillBehaviourWhenPlayerDie.DestroyObject)
    {
      // The die listeners hear of it through OnDisable, only when the object was active.
      gameObject.SetActive(false);
    }
  }

  public void OnHitEnemy()
  {
    EOnSkillHitPlayer();
  }
}
