/*
 * Pools the spawned objects of one skill for a player. Set builds poolerObjectCount inactive
 * instances of the skill's prefab, parented according to the skill's locator mode. It binds each
 * controller to the player, hooks the controller's die event and raises onSkillObjeCreated with
 * the instance. ActivateSkillObject takes the oldest idle instance, moves it to the active list,
 * places it by the locator mode and enables it. When that object disables itself,
 * DeactivateSkillObject returns it to the idle list. Destroying the pooler destroys every instance
 * in both lists.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillObjePooler : MonoBehaviour
{
  public GameEvent_GameObject onSkillObjeCreated;
  [ReadOnly] public Player player;
  [ReadOnly] public Vector3 prefabPositionOffset;
  [ReadOnly] public SkillLocator skillLocator;
  [ReadOnly] public int objectCount;
  [ReadOnly] public List<SkillObjeController> deactiveSkillObjects;
  [ReadOnly] public List<SkillObjeController> activeSkillObjects;

  private SkillObjeController controller;
  private Transform skillObje;
  private Vector3 dirVec;
  public void Set(Skill skill, Player player)
  {
    this.player = player;
    objectCount = skill.poolerObjectCount;
    prefabPositionOffset = skill.prefabPositionOffset;
    skillLocator = skill.skillLocator;
    deactiveSkillObjects = new List<SkillObjeController>();
    activeSkillObjects = new List<SkillObjeController>();
    GameObject obje = null;
    for(int a = 0; a < objectCount; a++)
    {
      if(skillLocator == SkillLocator.Free)
      {
        obje = Instantiate(skill.skillPrefab);
      }
      else if(skillLocator == SkillLocator.ByPlayerPosition)
      {
        obje = Instantiate(skill.skillPrefab, player.transform);
      }
      else if(skillLocator == SkillLocator.ByPlayerPositionAndRotation)
      {
        obje = Instantiate(skill.skillPrefab, player.body);
      }
      else if(skillLocator == SkillLocator.ByPlayerHand)
      {
        obje = Instantiate(skill.skillPrefab, player.hand);
      }
      else if(skillLocator == SkillLocator.ByPlayerPositionAndRotationContinious)
      {
        obje = Instantiate(skill.skillPrefab, player.bodyWithRotation);
      }
      obje.SetActive(false);
      controller = obje.GetComponent<SkillObjeController>();
      controller.SetSkillObject(player);
      // This is hooked only after the instance has been deactivated. Hooking it first would let
      // that disable call DeactivateSkillObject, and the controller would then be added to the
      // idle list twice.
      controller.EOnSkillObjeDie += DeactivateSkillObject;
      deactiveSkillObjects.Add(controller);
      onSkillObjeCreated.Raise(obje);
    }
  }

  public void ActivateSkillObject()
  {
    if(deactiveSkillObjects.Count > 0)
    {
      // Instances are taken from the front and returned to the back, so idle instances are reused
      // in first-in, first-out order.
      controller = deactiveSkillObjects[0];
      deactiveSkillObjects.RemoveAt(0);
      activeSkillObjects.Add(controller);
      skillObje = controller.transform;
      if(skillLocator == SkillLocator.Free)
      {
        // The offset is rotated by the body's rotation, so it stays relative to facing. For
        // example, an offset of (1,0,0) with the body turned 90° about z ends up (0,1,0) from
        // skillPosition. In this mode the object is not reparented.
        dirVec = player.body.rotation*prefabPositionOffset;
        skillObje.SetPositionAndRotation(player.skillPosition.position+dirVec, player.body.rotation);
      }
      else if(skillLocator == SkillLocator.ByPlayerPosition)
      {
        skillObje.SetParent(player.transform);
      }
      else if(skillLocator == SkillLocator.ByPlayerPositionAndRotation)
      {
        dirVec = player.body.rotation*prefabPositionOffset;
        skillObje.SetPositionAndRotation(player.skillPosition.position+dirVec, player.body.rotation);
        skillObje.SetParent(player.body);
      }
      else if(skillLocator == SkillLocator.ByPlayerHand)
      {
        // The angle is the body's world z plus the hand's local z. For example, a body at 30° and
        // a hand at 15° give 45°, which is used for both the offset and the object's rotation.
        dirVec = Quaternion.Euler(0, 0, player.body.eulerAngles.z + player.hand.localEulerAngles.z)*prefabPositionOffset;
        skillObje.rotation = Quaternion.Euler(0, 0, player.body.eulerAngles.z + player.hand.localEulerAngles.z);
        skillObje.transform.position = player.hand.position + dirVec;
      }
      else if(skillLocator == SkillLocator.ByPlayerPositionAndRotationContinious)
      {
        dirVec = player.bodyWithRotation.rotation*prefabPositionOffset;
        skillObje.SetPositionAndRotation(player.skillPosition.position+dirVec, player.bodyWithRotation.rotation);
        skillObje.SetParent(player.bodyWithRotation);
      }
      skillObje.gameObject.SetActive(true);
    }
    else
    {
      Debug.Log("There is no active skillObjects. SkillName: ");
    }
  }

  public void DeactivateSkillObject(SkillObjeController source)
  {
    // Also reached from the controller's OnDisable, where the object is already going inactive.
    source.gameObject.SetActive(false);
    activeSkillObjects.Remove(source);
    deactiveSkillObjects.Add(source);
  }

  void OnDestroy()
  {
    for(int a = 0; a < activeSkillObjects.Count; a++)
    {
      Destroy(activeSkillObjects[a].gameObject);
    }
    for(int a = 0; a < deactiveSkillObjects.Count; a++)
    {
      Destroy(deactiveSkillObjects[a].gameObject);
    }
  }
}
