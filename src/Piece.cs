/*
 * Collectible piece whose size asset sets its scale. When a tagged object touches its trigger, the
 * piece tells that object's Player, then raises the eaten and ready-to-spawn events. It comes back
 * through Spawn and counts as an environment object for spawning.
 */
using IOUtils;
using UnityEngine;
public class Piece : Spawnable
{
    public GameEvent_GameObject pieceReadyToSpawn;
    public GameEvent_TwoObject pieceEaten;
    public StringVariable pieceType;
    public FloatVariable size;
    public SpriteRenderer sr;
    public ColliderChecker colliderChecker;
    void Awake()
    {
        SetPiece();
        colliderChecker.EOnTriggerEnter += PieceCollected;
    }
    public void SetPiece()
    {
        this.transform.localScale = new Vector3(size.value,size.value,1f);
    }
    /// <summary>
    /// Reconfigures the piece's type, size and colour, taking the x and y scale from size.value.
    /// </summary>
    public void SetPiece(StringVariable pieceType, Color typeColor, FloatVariable size)
    {
        this.pieceType = pieceType;
        this.size = size;
        sr.color = typeColor;
        this.transform.localScale = new Vector3(size.value,size.value,1f);
    }
    /// <summary>
    /// The eater must carry a Player component; the player is told first, then the two events are
    /// raised.
    /// </summary>
    public void PieceCollected(GameObject obje, string tag)
    {
        obje.GetComponent<Player>().PieceEaten(this);
        // The rule hears of it with the piece as the source and its eater as the other object.
        pieceEaten.Raise(new TwoObject(this.gameObject, obje));
        pieceReadyToSpawn.Raise(this.gameObject);
    }
    public GameObject GetObje()
    {
        return this.gameObject;
    }
    public override Piece GetPieceSource()
    {
        return this;
    }
    /// <summary>
    /// Reactivates the piece and raises EOnSpawn with it.
    /// </summary>
    public override void Spawn()
    {
        this.gameObject.SetActive(true);
        EOnSpawn(this);
    }
    protected override void SetSpawnableType()
    {
        spawnableType = SpawnableType.EnviorementObje;
    }
    public override event DOnSpawn EOnSpawn;
    public override event DOnDie EOnDie;
}
