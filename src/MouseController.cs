/*
 * Polls keyboard and mouse each frame as a desktop InputController: Tab press and release raise
 * the score-table events at any time, and once the game has started, holding the left button
 * steers toward the cursor through drag events while Q, W, E, R and F fire skill buttons. The
 * player's ability events toggle canMove and canAttack.
 */
using System.Collections.Generic;
using UnityEngine;

public class MouseController : InputController
{
    public List<SkillButton> skillButtons;

    public bool canAttack = true;
    public bool canMove = true;

    public MoveAbilitySetter moveAbilitySetter;

    public Player player;
    public bool gameStarted;

    private Vector3 midPoint;

    public GameEvent onActivateScoreTable, onDeactivateScoreTable;

    public void GameStarted(bool value)
    {
        gameStarted = value;
    }

    private void Awake()
    {
        midPoint = Vector3.zero;
    }
    public void EnableToAttack()
    {

        canAttack = true;
    }

    public void UnableToAttack(bool createText)
    {

        canAttack = false;
    }

    public void EnableToMove()
    {

        canMove = true;
        // Raises the release event so listeners see input end whenever movement is enabled or
        // blocked.
        OnPointerUp();
    }

    public void UnableToMove(bool createText)
    {

        canMove = false;
        OnPointerUp();
    }

    public void SetPlayer(Player player)
    {
        this.player = player;

            // The player must carry MoveAbilitySetter and AttackAbilitySetter components, whose
            // events drive the ability flags.
            player.GetComponent<MoveAbilitySetter>().EOnUnableToMove += UnableToMove;
            player.GetComponent<MoveAbilitySetter>().EOnEnableToMove += EnableToMove;

            player.GetComponent<AttackAbilitySetter>().EOnUnableToAttack += UnableToAttack;
            player.GetComponent<AttackAbilitySetter>().EOnEnableToAttack += EnableToAttack;
    }

    public void OnGameStarted()
    {
        gameStarted = true;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            onActivateScoreTable.Raise();
        }
        if (Input.GetKeyUp(KeyCode.Tab))
        {
            onDeactivateScoreTable.Raise();
        }
        if (gameStarted)
        {
            // Needs player and a main camera; inputVector is overwritten and the drag event raised
            // on every frame the button is held.
            if (Input.GetMouseButton(0) && canMove)
            {
                var pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // z (the camera's depth) is dropped before normalizing, so inputVector is of unit
                // length.
                var direction = (Vector2)(pos - player.transform.position);
                var directionNormalized = direction.normalized;
            
                inputVector.x = directionNormalized.x;
                inputVector.y = directionNormalized.y;

                OnDrag();
            }
            if (Input.GetMouseButtonUp(0))
            {
                OnPointerUp();
            }

            // The else-if chain handles at most one skill per frame, checked in order Q to F;
            // skillButtons needs an entry at each index used, up to five.
            if (Input.GetKeyDown(KeyCode.Q)  && canAttack)
            {
                skillButtons[0].SkillUsed();   
            }
            else if (Input.GetKeyDown(KeyCode.W) && canAttack)
            {
                skillButtons[1].SkillUsed();
            }
            else if (Input.GetKeyDown(KeyCode.E) && canAttack)
            {
                skillButtons[2].SkillUsed();
            }
            else if (Input.GetKeyDown(KeyCode.R) && canAttack)
            {
                skillButtons[3].SkillUsed();
            }
            else if (Input.GetKeyDown(KeyCode.F) && canAttack)
            {
                skillButtons[4].SkillUsed();
            }
        }
    }

}
