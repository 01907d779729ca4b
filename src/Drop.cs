/*
 * A pickup in the world that holds its own DropData copy and shows that item's sprite. When its
 * ColliderChecker reports a trigger contact, it gives the data to the colliding Player's BackPack,
 * deactivates itself, and raises EOnDropCollected, which DropPooler uses to return it to the pool.
 * ThrowDrop activates it and flings it in a random direction.
 */
using System;
using UnityEngine;

public class Drop : MonoBehaviour
{
    public DropData dropData;

    [Header("Throw")]
    public float minForce;
    public float maxForce;

    public ColliderChecker colliderChecker;
    public Rigidbody2D rgbd;
    public SpriteRenderer spriteRenderer;
    public GameEvent_Drop onDropCollected;

    [ReadOnly] public bool enviorementObje;

    private Player collector;

    private float force;
    private float angle;

    private void Awake()
    {
        // A separate instance, so SetDropData copies fields into this drop instead of sharing the
        // caller's object.
        dropData = new DropData();
        colliderChecker.EOnTriggerEnter += SomeoneCollected;
    }

    public event DOnDropActivated EOnDropActivated;
    public event DOnDropCollected EOnDropCollected;

    public delegate void DOnDropActivated(Drop source);
    public delegate void DOnDropCollected(Drop source);
    public event DOnShine EOnShine;
    public delegate void DOnShine();

    public void SetDropData(DropData dropData, bool useDataCount)
    {
        this.dropData.SetDropData(dropData, useDataCount);

        spriteRenderer.sprite = this.dropData.dropItem.sprite;
    }

    public void SomeoneCollected(GameObject obje, string tag)
    {
        // The colliding object is expected to carry a Player component with a backPack.
        collector = obje.GetComponent<Player>();
        
        collector.backPack.AddNewItem(dropData);
        collector.LootCollected(dropData);


        // Deactivation happens before the events, so pool listeners receive an already inactive
        // drop.
        gameObject.SetActive(false);

        EOnDropCollected?.Invoke(this);
        onDropCollected.Raise(this);
    }

    public void Activate()
    {
        gameObject.SetActive(true);
        EOnDropActivated(this);

        if (dropData.shine)
            EOnShine?.Invoke();
    }

    public void ThrowDrop(Vector3 pos)
    {
        Activate();

        rgbd.position = pos;
        force = UnityEngine.Random.Range(minForce, maxForce);
        // Pick random angle to launch at
        angle = UnityEngine.Random.Range(0f, 360f);

        // Rotating Vector2.right by angle gives the direction: an angle of 90 points straight up,
        // scaled by a force between minForce and maxForce.
        rgbd.AddForce(Quaternion.Euler(0, 0, angle) * Vector2.right * force);
    }
}
