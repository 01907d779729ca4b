/*
 * Tracks every player, target build, skill object, piece and drop in a match by subscribing to
 * their spawn, death, activation and collection events, and keeps parallel lists of which ones are
 * currently active. Players, builds and skill objects are grouped per team, indexed by team
 * number; drops are further sorted into lists by item type, display colour and collectable type.
 * Objects must be registered through the Initialize and Listen methods before their events reach
 * the handlers. OnGameEnd unsubscribes everything and replaces all lists with new empty ones.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GlobalStateManager : MonoBehaviour
{
    /// <summary>
    /// The outer index is the team number; each inner list holds every registered member of that
    /// team, active or not.
    /// </summary>
    public List<List<Player>> allPlayers;
    public List<List<TargetBuild>> allBuilds;
    public List<List<SkillObjeController>> allSkillObjes;
    public List<Drop> allDrops;
    public List<Piece> allPieces;
    public List<Transform> staticObjects;

    // Active Ones
    public List<List<Player>> activePlayers;
    /// <summary>
    /// These active lists share the team indexing of their all- counterparts, gaining an entry on
    /// spawn or activation and losing it on death or deactivation.
    /// </summary>
    public List<List<TargetBuild>> activeBuilds;
    public List<List<SkillObjeController>> activeSkillObjects;
    public List<Piece> activePieces;


    // Classified Drops
    public List<Drop> goldDrops;
    /// <summary>
    /// Each storable list holds active Countable drops of one display colour; yellow Countable
    /// drops of the gold collectable type go to goldDrops instead.
    /// </summary>
    public List<Drop> storableWhiteDrops;
    public List<Drop> storableGreenDrops;
    public List<Drop> storableBlueDrops;
    public List<Drop> storableYellowDrops;
    public List<Drop> storablePurpleDrops;
    public List<Drop> storableOrangeDrops;
    public List<Drop> instantBufferDrops;
    public List<Drop> healerDrops;
    [Header("Comparers")]
    public StringVariable goldDropType;
    public ColorVariable whiteColor;
    public ColorVariable greenColor;
    public ColorVariable blueColor;
    public ColorVariable yellowColor;
    public ColorVariable purpleColor;
    public ColorVariable orangeColor;
    public StringVariable instantBufferDropType;
    public StringVariable instantHealerDropType;

    /// <summary>
    /// Scratch fields reused by the handlers; they hold only the last object handled.
    /// </summary>
    private Drop dropSource;
    private SkillObjeController skillObje;
    private IOUtils.Spawnable spawnable;
    private Player playerSource;
    private TargetBuild buildSource;
    private Piece pieceSource;

    private void Awake() {
        InitializeLists();
    }

    /// <summary>
    /// Creates fresh list instances for every collection; Awake calls it so the Initialize and
    /// Listen methods find lists to add to.
    /// </summary>
    public void InitializeLists() {
        activePlayers = new List<List<Player>>();
        activeBuilds = new List<List<TargetBuild>>();
        activeSkillObjects = new List<List<SkillObjeController>>();
        activePieces = new List<Piece>();

        allPlayers = new List<List<Player>>();
        allBuilds = new List<List<TargetBuild>>();
        allSkillObjes = new List<List<SkillObjeController>>();
        allPieces = new List<Piece>();
        allDrops = new List<Drop>();

        goldDrops = new List<Drop>();
        storableWhiteDrops = new List<Drop>();
        storableGreenDrops = new List<Drop>();
        storableBlueDrops = new List<Drop>();
        storableYellowDrops = new List<Drop>();
        storablePurpleDrops = new List<Drop>();
        storableOrangeDrops = new List<Drop>();
        healerDrops = new List<Drop>();
        instantBufferDrops = new List<Drop>();

        staticObjects = new List<Transform>();
    }

    public void OnGameEnd() {

        // Handlers are detached while the lists still name the subscribed objects; clearing first
        // would leave those objects subscribed.
        for (int i = 0; i < allPlayers.Count; i++) {
            for (int j = 0; j < allPlayers[i].Count; j++) {
                allPlayers[i][j].EOnSpawn -= OnPlayerSpawn;
                allPlayers[i][j].EOnDie -= OnPlayerDie;
            }
        }
        allPlayers.Clear();
        activePlayers.Clear();

        for (int i = 0; i < allBuilds.Count; i++) {
            for (int j = 0; j < allBuilds[i].Count; j++) {
                allBuilds[i][j].EOnSpawn -= OnBuildSpawn;
                allBuilds[i][j].EOnDie -= OnBuildDestroy;
            }
        }
        allBuilds.Clear();
        activeBuilds.Clear();

        for (int i = 0; i < allSkillObjes.Count; i++) {
            for (int j = 0; j < allSkillObjes[i].Count; j++) {
                allSkillObjes[i][j].EOnSkillObjeActivated -= OnSkillObjeActivated;
                allSkillObjes[i][j].EOnSkillObjeDie -= OnSkillObjeDeactivated;
            }
        }
        allSkillObjes.Clear();
        activeSkillObjects.Clear();

        for (int i = 0; i < allPieces.Count; i++) {
            allPieces[i].EOnSpawn -= OnPieceSpawn;
        }
        allPieces.Clear();
        activePieces.Clear();

        for (int i = 0; i < allDrops.Count; i++) {
            allDrops[i].EOnDropActivated -= OnDropActivated;
            allDrops[i].EOnDropCollected -= OnDropDeactivated;
        }
        allDrops.Clear();
        goldDrops.Clear();
        storableWhiteDrops.Clear();
        storableGreenDrops.Clear();
        storableBlueDrops.Clear();
        storableYellowDrops.Clear();
        storablePurpleDrops.Clear();
        storableOrangeDrops.Clear();
        instantBufferDrops.Clear();
        healerDrops.Clear();

        staticObjects.Clear();

        // Replaces the just-cleared lists with new instances, so references taken earlier keep
        // pointing at the old, empty lists.
        InitializeLists();

    }

    /// <summary>
    /// The position of each outer entry becomes the team index. Players are not marked active here;
    /// they enter activePlayers only when their spawn event fires.
    /// </summary>
    public void InitializePlayers(List<List<Player>> players) {
        for (int i = 0; i < players.Count; i++) {
            allPlayers.Add(new List<Player>());
            activePlayers.Add(new List<Player>());
            for (int j = 0; j < players[i].Count; j++) {
                players[i][j].EOnSpawn += OnPlayerSpawn;
                players[i][j].EOnDie += OnPlayerDie;
                allPlayers[allPlayers.Count - 1].Add(players[i][j]);
            }
        }
    }

    /// <summary>
    /// Registers the Drop component of every object in every part of every set.
    /// </summary>
    public void InitializeDrops(List<SpawnSet_EnviorementObje> dropSets) {
        for (int i = 0; i < dropSets.Count; i++) {
            for (int j = 0; j < dropSets[i].parts.Count; j++) {
                for (int k = 0; k < dropSets[i].parts[j].setObjects.Count; k++) {
                    ListenDrop(dropSets[i].parts[j].setObjects[k].GetComponent<Drop>());
                }
            }
        }
    }

    public void InitializeDrops(List<Drop> drops) {
        for (int i = 0; i < drops.Count; i++) {
            ListenDrop(drops[i]);
        }
    }

    /// <summary>
    /// The set's type decides which component is read from all its objects; sets of any other type
    /// are skipped.
    /// </summary>
    public void InitializePiecesAndBuilds(List<SpawnSet_EnviorementObje> sets) {
        for (int i = 0; i < sets.Count; i++) {
            for (int j = 0; j < sets[i].parts.Count; j++) {
                for (int k = 0; k < sets[i].parts[j].setObjects.Count; k++) {
                    if (sets[i].enviorementObjeType == EnviorementObjeType.Piece) {
                        ListenPiece(sets[i].parts[j].setObjects[k].GetComponent<Piece>());
                    }
                    else if (sets[i].enviorementObjeType == EnviorementObjeType.Build) {
                        ListenTargetBuild(sets[i].parts[j].setObjects[k].GetComponent<TargetBuild>());
                    }
                }
            }
        }
    }

    public void ListenTargetBuild(TargetBuild targetBuild) {
        targetBuild.EOnSpawn += OnBuildSpawn;
        targetBuild.EOnDie += OnBuildDestroy;
        // Grows both build lists until the team index fits: teamNo 2 with no lists yet adds three
        // empty lists, for indices 0 to 2.
        if (targetBuild.teamNo + 1 > allBuilds.Count) {
            while (targetBuild.teamNo + 1 - allBuilds.Count > 0) {
                allBuilds.Add(new List<TargetBuild>());
                activeBuilds.Add(new List<TargetBuild>());
            }
        }
        allBuilds[targetBuild.teamNo].Add(targetBuild);
    }

    /// <summary>
    /// Skill objects are grouped by their owning player's team and grow the lists the same way
    /// builds do.
    /// </summary>
    public void ListenSkillObje(GameObject obje) {
        skillObje = obje.GetComponent<SkillObjeController>();
        skillObje.EOnSkillObjeActivated += OnSkillObjeActivated;
        skillObje.EOnSkillObjeDie += OnSkillObjeDeactivated;
        if (skillObje.player.teamNo + 1 > allSkillObjes.Count) {
            while (skillObje.player.teamNo + 1 - allSkillObjes.Count > 0) {
                allSkillObjes.Add(new List<SkillObjeController>());
                activeSkillObjects.Add(new List<SkillObjeController>());
            }
        }
        allSkillObjes[skillObje.player.teamNo].Add(skillObje);
    }

    /// <summary>
    /// Pieces are kept in one list, not grouped by team.
    /// </summary>
    public void ListenPiece(Piece piece) {
        piece.EOnSpawn += OnPieceSpawn;
        allPieces.Add(piece);
    }

    public void ListenDrop(Drop drop) {
        drop.EOnDropActivated += OnDropActivated;
        drop.EOnDropCollected += OnDropDeactivated;
        allDrops.Add(drop);
    }

    /// <summary>
    /// Death reports only the GameObject, so its Spawnable component is looked up to find the team
    /// and the player to remove; removing a player who is not listed changes nothing.
    /// </summary>
    public void OnPlayerDie(GameObject source) {
        spawnable = source.GetComponent<IOUtils.Spawnable>();
        activePlayers[spawnable.teamNo].Remove(spawnable.GetPlayerSource());
    }

    /// <summary>
    /// The Contains check keeps a repeated spawn from listing the same player twice.
    /// </summary>
    public void OnPlayerSpawn(IOUtils.Spawnable source) {
        playerSource = source.GetPlayerSource();
        if (!activePlayers[source.teamNo].Contains(playerSource)) {
            activePlayers[source.teamNo].Add(playerSource);
        }
    }

    public void OnBuildSpawn(IOUtils.Spawnable source) {
        buildSource = source.GetBuildSource();
        if (!activeBuilds[source.teamNo].Contains(buildSource)) {
            activeBuilds[source.teamNo].Add(buildSource);
        }
    }

    public void OnBuildDestroy(GameObject source) {
        spawnable = source.GetComponent<IOUtils.Spawnable>();
        activeBuilds[spawnable.teamNo].Remove(spawnable.GetBuildSource());
    }

    /// <summary>
    /// The team comes from the skill object's player, matching where ListenSkillObje filed it.
    /// </summary>
    public void OnSkillObjeActivated(SkillObjeController source) {
        if (!activeSkillObjects[source.player.teamNo].Contains(source)) {
            activeSkillObjects[source.player.teamNo].Add(source);
        }
    }


    public void OnSkillObjeDeactivated(SkillObjeController source) {
        activeSkillObjects[source.player.teamNo].Remove(source);
    }

    public void OnPieceSpawn(IOUtils.Spawnable source) {
        pieceSource = source.GetPieceSource();
        activePieces.Add(pieceSource);
    }

    /// <summary>
    /// Drops of other item types are not classified. Among Countable drops, a drop already in its
    /// colour list fails that branch's test, and the remaining branches test other colours.
    /// </summary>
    public void OnDropActivated(Drop source) {
        if (source.dropData.dropItem.itemType == InventoryItemType.InstantBuffer) { // Instant Buffer
            // A healer drop that is already listed stays in the healer list alone.
            if (source.dropData.dropItem.collectableType == instantHealerDropType) {
                if (!healerDrops.Contains(source)) {
                    healerDrops.Add(source);
                }
            }
            else if (!instantBufferDrops.Contains(source)) {
                instantBufferDrops.Add(source);
            }
        }
        else if (source.dropData.dropItem.itemType == InventoryItemType.Countable) { // Countable
            if (source.dropData.dropItem.displayColor == whiteColor && !storableWhiteDrops.Contains(source)) {
                storableWhiteDrops.Add(source);
            }
            else if (source.dropData.dropItem.displayColor == greenColor && !storableGreenDrops.Contains(source)) {
                storableGreenDrops.Add(source);
            }
            else if (source.dropData.dropItem.displayColor == blueColor && !storableBlueDrops.Contains(source)) {
                storableBlueDrops.Add(source);
            }
            else if (source.dropData.dropItem.displayColor == yellowColor) {
                if (source.dropData.dropItem.collectableType == goldDropType) {
                    if (!goldDrops.Contains(source)) {
                        goldDrops.Add(source);
                    }
                }
                else if (!storableYellowDrops.Contains(source)) {
                    storableYellowDrops.Add(source);
                }
            }
            else if (source.dropData.dropItem.displayColor == purpleColor && !storablePurpleDrops.Contains(source)) {
                storablePurpleDrops.Add(source);
            }
            else if (source.dropData.dropItem.displayColor == orangeColor && !storableOrangeDrops.Contains(source)) {
                storableOrangeDrops.Add(source);
            }
        }
    }

    /// <summary>
    /// Follows the same tests as OnDropActivated so the drop is removed from the list it was put
    /// in; List.Remove on an absent drop changes nothing.
    /// </summary>
    public void OnDropDeactivated(Drop source) {
        if (source.dropData.dropItem.itemType == InventoryItemType.InstantBuffer) { // Instant Buffer
            if (source.dropData.dropItem.collectableType == instantHealerDropType) {
                healerDrops.Remove(source);
            }
            else {
                instantBufferDrops.Remove(source);
            }
        }
        else if (source.dropData.dropItem.itemType == InventoryItemType.Countable) { // Countable
            if (source.dropData.dropItem.displayColor == whiteColor) {
                storableWhiteDrops.Remove(source);
            }
            else if (source.dropData.dropItem.displayColor == greenColor) {
                storableGreenDrops.Remove(source);
            }
            else if (source.dropData.dropItem.displayColor == blueColor) {
                storableBlueDrops.Remove(source);
            }
            else if (source.dropData.dropItem.displayColor == yellowColor) {
                if (source.dropData.dropItem.collectableType == goldDropType) {
                    goldDrops.Remove(source);
                }
                else {
                    storableYellowDrops.Remove(source);
                }
            }
            else if (source.dropData.dropItem.displayColor == purpleColor) {
                storablePurpleDrops.Remove(source);
            }
            else if (source.dropData.dropItem.displayColor == orangeColor) {
                storableOrangeDrops.Remove(source);
            }
        }
    }
}
