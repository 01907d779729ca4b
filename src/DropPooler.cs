/*
 * Pools Drop instances under a "Drops" parent. SetDropPooler prebuilds a given number as passive.
 * GetObje moves one passive drop to the active list, or instantiates a new one when none are left,
 * and a drop's EOnDropCollected moves it back. Point raises an event carrying this pooler, which
 * BackPack and DropThrower store through OnDropPoolerPoint. OnGameEnd and OnDestroyEnviorement
 * destroy the parent and clear both lists.
 */
using System.Collections.Generic;
using UnityEngine;

public class DropPooler:MonoBehaviour
{
    public GameObject dropObje;
    [ReadOnly] public GameObject dropParent;

    [HideInInspector] public List<Drop> pasiveObjects;
    [HideInInspector] public List<Drop> activeObjects;

    public GameEvent_GameObject dropPoolerPointer;
    public GlobalStateManager globalStateManager;
    private Drop drop;
    private Drop newDrop;

    public void Point()
    {
        dropPoolerPointer.Raise(this.gameObject);
    }

    public void SetDropPooler(int dropCount)
    {
        pasiveObjects = new List<Drop>();
        activeObjects = new List<Drop>();
        
        dropParent = new GameObject("Drops");
        
        for(int i=0;i<dropCount;i++)
        {
            pasiveObjects.Add(Instantiate(dropObje, dropParent.transform).GetComponent<Drop>());

            // Collection returns each drop to the pool on its own.
            pasiveObjects[i].EOnDropCollected += ReturnBackToPool;
        }

        // The whole prebuilt list is handed over at once, while drops made later are registered
        // one by one in CreateNewDrop.
        globalStateManager.InitializeDrops(pasiveObjects);




    }

    public void OnDestroyEnviorement()
    {
        // Destroying the parent also destroys every pooled drop under it, so both lists are
        // cleared of those references.
        Destroy(dropParent);

        pasiveObjects.Clear();
        activeObjects.Clear();
    }

    public void DisableAll()
    {
        for(int i=0;i<pasiveObjects.Count;i++)
        {
            pasiveObjects[i].gameObject.SetActive(false);
        }
    }

    public void ReturnBackToPool(Drop drop)
    {
        activeObjects.Remove(drop);
        pasiveObjects.Add(drop);
    }

    public Drop GetObje()
    {
        if (pasiveObjects.Count > 0)
        {
            // Takes from the front and leaves activation to the caller, for example through
            // ThrowDrop.
            drop = pasiveObjects[0];

            pasiveObjects.Remove(drop);
            activeObjects.Add(drop);

            return activeObjects[activeObjects.Count - 1];
        }
        else
            return CreateNewDrop();
    }

    private Drop CreateNewDrop()
    {
        // Needs dropParent, so SetDropPooler must have run first.
        newDrop = Instantiate(dropObje, dropParent.transform).GetComponent<Drop>();

        globalStateManager.ListenDrop(newDrop);

        newDrop.EOnDropCollected += ReturnBackToPool;
        activeObjects.Add(newDrop);

        return newDrop;
    }

    public void OnGameEnd()
    {
        Destroy(dropParent);

        pasiveObjects.Clear();
        activeObjects.Clear();
    }
}
