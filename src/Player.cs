/*
 * Drives a player character and relays its gameplay events. Awake hooks Die to the health setter.
 * Once GameStarted has run, LateUpdate turns the body and moves the rigidbody from the
 * controller's direction. Die and Spawn toggle the body and physics between dead and alive. The
 * remaining methods are thin triggers that raise the matching events for other components.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
[System.Serializable]
public class Player:IOUtils.Spawnable
{
    public delegate void DOnPieceCollected(Player source,Piece piece);
    public event DOnPieceCollected EOnPieceCollected;
    public GameEvent_TwoObject onPlayerDie;
    public delegate void DOnKillEnemy();
    public event DOnKillEnemy EOnKillEnemy;
    public delegate void DOnDealedDamage(IOUtils.Spawnable target,float damage);
    public event DOnDealedDamage EOnDealedDamage;
    public delegate void DOnLodeDestroyed(Player source);
    public event DOnLodeDestroyed EOnLodeDestroyed;
    public delegate void DOnSkillAnimationEnd();
    public event DOnSkillAnimationEnd EOnSkillAnimationEnd;
    public delegate void DOnLootCollected(Player source,DropData dropData);
    public event DOnLootCollected EOnLootCollected;
    public override event IOUtils.Spawnable.DOnSpawn EOnSpawn;
    public override event IOUtils.Spawnable.DOnDie EOnDie;
    [ReadOnly]
    public Controller controller;
    [ReadOnly]
    public StringVariable playerType;
    [ReadOnly]
    public int dieTime;
    [ReadOnly]
    public int remainLife;
    [ReadOnly]
    public float lifeTime;
    [ReadOnly]
    public float gameTime;
    public Transform skillPosition;
    public GameObject skillPrefab;
    [SerializeField]
    public Transform body;
    public Transform hand;
    public Transform bodyWithRotation;
    public Transform playerObje;
    public LayerMask playerLayerMask;
    public Animator animator;
    [ReadOnly]
    public List<Skill> skills;
    [ReadOnly]
    public List<Weapon> weapons;
    public float rotationSpeed;
    public Rigidbody2D rgbd;
    public SpeedRateSetter speedRateSetter;
    public BaseSpeedSetter baseSpeedSetter;
    public HealthSetter healthSetter;
    public SkillController skillController;
    public RotationSpeedSetter rotationSpeedSetter;
    public PlayerRespawnEffectFirer respawnEffectFirer;
    public BackPack backPack;
    public PlayerStateSetter stateSetter;
    public ArmorPenetrationSetter armorPenetrationSetter;
    public TrueDamageSetter trueDamageSetter;
    public TypeBasedEffectSetter typeBasedEffectSetter;
    public HealthBasedEffectSetter healthBasedEffectSetter;
    public GivenDamageRateSetter givenDamageRateSetter;
    public GivenDamageCalculator givenDamageCalculator;
    public GlobalEffectSetter globalEffectSetter;
    [ReadOnly]
    public GlobalStateManager globalStateManager;
    [HideInInspector]
    public bool gameStarted;
    /// <summary>
    /// One instance is reused by every Die call, so a listener that keeps it sees its fields
    /// overwritten by the next death.
    /// </summary>
    TwoObject onDie;
    /// <summary>
    /// While false, LateUpdate still turns the body but leaves the velocity unchanged.
    /// </summary>
    public bool enableToMove=true;
    float degree;
    bool died;
    private void Awake() {
        // Zero health runs Die with the Player that the health setter's event passes.
        healthSetter.EOnHealthZeroed+=Die;
        onDie=new TwoObject();
        SetSpawnableType();
    }
    public delegate void DOnSetSkills(List<Skill> skills);
    public event DOnSetSkills EOnSetSkills;
    public override Player GetPlayerSource() {
        return this;
    }
    protected override void SetSpawnableType()
    {
        spawnableType=IOUtils.SpawnableType.Player;
    }
    public void UnableToMove(bool createText)
    {
        enableToMove=false;
    }
    public void EnableToMove()
    {
        enableToMove=true;
    }
    void LateUpdate()
    {
        if(gameStarted)
        {
            // lifeTime counts only while alive and is zeroed by Die; gameTime keeps counting
            // through deaths.
            if(!died)
            {
                lifeTime+=Time.deltaTime;
            }
            gameTime+=Time.deltaTime;
            if(controller.direction!=Vector2.zero)
            {
                // Facing angle in degrees: direction (0, 1) gives 90, and (-1, 0) gives 180.
                degree = Mathf.Atan2(controller.direction.y, controller.direction.x) * Mathf.Rad2Deg;
                // Lerp by deltaTime times the rotation speed eases toward the facing each frame
                // instead of snapping to it.
                body.transform.rotation=Quaternion.Lerp(body.transform.rotation,Quaternion.Euler(0,0,degree),Time.deltaTime*rotationSpeedSetter.GetRotationSpeed());
                if(!enableToMove)
                return;
                // Movement follows body's local right, its current, still-turning facing; a speed
                // rate of zero or below stops the player.
                if(speedRateSetter.speedRate>0)
                {
                    rgbd.velocity =body.transform.right*baseSpeedSetter.speed* speedRateSetter.speedRate;
                }
                else
                {
                    rgbd.velocity=Vector2.zero;
                }
            }
            else if(enableToMove)
            {
                // With no input the player stops, unless movement is blocked.
                rgbd.velocity=Vector2.zero;
            }
        }
    }
    public void GameStarted()
    {
        // Only an active player starts its controller, but gameStarted is set either way.
        if(gameObject.activeSelf)
        {
            controller.OnPlayerStart();
        }
        gameStarted=true;
    }
    public void Die(Player killerPlayer)
    {
        died=true;
        lifeTime=0;
        // Ends any running skill animation through EOnSkillAnimationEnd before the death is
        // announced.
        SkillAnimationEnd();
        if(EOnDie!=null)
        EOnDie(this.gameObject);
        // The body is hidden and the player leaves the physics, so it takes no hits and picks up
        // nothing; Spawn brings both back.
        playerObje.gameObject.SetActive(false);
        rgbd.simulated=false;
        // killerPlayer must be non-null; listeners get this player as source and the killer's
        // object as otherObject.
        onPlayerDie.Raise(onDie.SetTwoObject(this.gameObject,killerPlayer.gameObject));
    }
    public void KilledEnemy()
    {
        EOnKillEnemy();
    }
    public void DealedDamage(IOUtils.Spawnable target,float damage)
    {
        if(EOnDealedDamage!=null)
        EOnDealedDamage(target,damage);
    }
    public void PieceEaten(Piece piece)
    {
        EOnPieceCollected(this,piece);
    }
    public void LodeDestroyed()
    {
        EOnLodeDestroyed(this);
    }
    public void LootCollected(DropData dropData)
    {
        if(EOnLootCollected!=null)
        EOnLootCollected(this,dropData);
    }
    public void AttachWeapon()
    {
        // Takes the Weapon components found on this object and its children, replacing the earlier
        // list, and gives each one this player as owner.
        weapons=GetComponentsInChildren<Weapon>().ToList();
        for(int i=0;i<weapons.Count;i++)
        {
            weapons[i].OnPlayerAttached(this);
        }
    }
    public void SetSkills(List<Skill> skills)
    {
        // Stores the caller's list itself, not a copy, then notifies subscribers.
        this.skills=skills;
        EOnSetSkills(this.skills);
    }
    public void SkillAnimationEnd()
    {
        EOnSkillAnimationEnd();
    }
    /// <summary>
    /// Undoes Die: clears died, activates the object and body, and restores physics before
    /// announcing the spawn.
    /// </summary>
    public override void Spawn() {
        died=false;
        gameObject.SetActive(true);
        playerObje.gameObject.SetActive(true);
        rgbd.simulated=true;
        EOnSpawn(this);
    }
    public GameObject GetObje() {
        return this.gameObject;
    }
}
