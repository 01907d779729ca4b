/*
 * Drives the match camera and on-screen controls for one focused player. SetFocus subscribes to
 * that player's death, spawn, attack-ability and skill-change events. A spawn wires joystick or
 * mouse drags into onDirectionChanged, which feeds the player's controller, and fills the skill
 * buttons. LateUpdate keeps the camera at the player plus cameraOffset while tracing; after a
 * death it waits one second and then lets touch or mouse drags pan the camera inside the
 * background's bounds. SetFocus must come first, and OnGameEnviorementCreated must supply the
 * background before free panning starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using IOUtils;
using UnityEngine.EventSystems;

public class CameraFocuser : MonoBehaviour {
    /// <summary>
    /// Drags and releases invoke this event directly, so it needs a subscriber, which
    /// OnPlayerRespawn adds for a human player.
    /// </summary>
    public delegate void OnDirectionChanged(Vector3 newDirection);
    public event OnDirectionChanged onDirectionChanged;

    [HideInInspector]
    public Player player;
    public Camera cam;
    public Vector3 cameraOffset;
    public StringVariable humanType;
    public GameObject leaveDialog;
    public GameObject playerButtonsParent;

    public GameObject androidButtons;
    public GameObject scoreboardButton;
    public Joystick joystick;
    public MouseController mouseController;
    public List<SkillButton> skillButtons;

    /// <summary>
    /// Enables drag panning in LateUpdate; it is set one second after a death and cleared on
    /// respawn.
    /// </summary>
    private bool freeAspectMode;
    private Transform background;
    /// <summary>
    /// While true, the camera follows the player every frame and free panning is skipped.
    /// </summary>
    private bool tracePlayer;

    /// <summary>
    /// Drag state shared by the touch and mouse branches: the viewport point and camera position
    /// where the drag began, the latest point, and the pan target.
    /// </summary>
    private Vector3 firstMousePos;
    private Vector3 offset;
    private Vector3 currentMousePos;
    private Vector3 firstCamPos;
    private Vector3 goVec;
    /// <summary>
    /// Reset on respawn and set by a mouse press made in free mode, so a button held down from
    /// before the death does not pan the camera.
    /// </summary>
    private bool firstClick;
    private Touch touch;

    public void EnableToAttack()
    {
        for (int i = 0; i < skillButtons.Count; i++)
        {
            skillButtons[i].button.interactable = true;
        }
    }

    public void UnableToAttack(bool createText)
    {
        for (int i = 0; i < skillButtons.Count; i++)
        {
            skillButtons[i].button.interactable = false;
        }
    }

    /// <summary>
    /// On death the buttons hide, steering is unhooked and the camera stops following; free panning
    /// starts after the coroutine's one-second wait.
    /// </summary>
    public void OnPlayerDie(GameObject source)
    {
        playerButtonsParent.SetActive(false);
        androidButtons.gameObject.SetActive(false);
        StopSteering();
        tracePlayer = false;
        StartCoroutine(ActivateAspectMode());
    }

    /// <summary>
    /// Takes the mouse and the joystick off the player's controller, so the dead are not steered
    /// and each respawn joins them once.
    /// </summary>
    void StopSteering()
    {
        onDirectionChanged -= player.controller.OnDirectionChanged;
        mouseController.EOnDrag -= ControllerOnDrag;
        mouseController.EOnUp -= ControllerOnRelaese;
        joystick.EOnDrag -= ControllerOnDrag;
        joystick.EOnUp -= ControllerOnRelaese;
    }

    IEnumerator ActivateAspectMode()
    {
        yield return new WaitForSeconds(1f);
        freeAspectMode = true;
    }

    public void OnPlayerRespawn(Spawnable spawnable)
    {
        firstClick = false;
        // Only a human-type player gets steering input and buttons; the type is compared by value.
        if (StringVariable.EqualsByValue(player.playerType, humanType))
        {
            StopSteering();
            onDirectionChanged += player.controller.OnDirectionChanged;
            playerButtonsParent.SetActive(true);
            // The editor takes this joystick branch, so the mouse branch is reached only in a
            // Windows player; other platforms get neither.
            if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.Android)
            {
                ActivateJoystick();
            }
            else if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
            {
                ActivateMouse();
            }
        }
        else
        {
            playerButtonsParent.SetActive(false);
        }
        // Each of the controller's skill setters fills the button at the same index, so
        // skillButtons needs at least as many entries.
        for (int i = 0; i < player.controller.skillSetters.Count; i++)
        {
            SetSkillButton(skillButtons[i], player.controller.skillSetters[i]);
        }
        freeAspectMode = false;
        tracePlayer = true;
    }

    public void SetFocus(Player player)
    {
        this.player = player;
        cam.transform.position = player.transform.position + cameraOffset;
        this.mouseController.SetPlayer(player);
        player.GetComponent<AttackAbilitySetter>().EOnUnableToAttack += UnableToAttack;
        player.GetComponent<AttackAbilitySetter>().EOnEnableToAttack += EnableToAttack;
        // These subscriptions are added on each call, so focusing the same player twice registers
        // every handler twice.
        player.EOnDie += OnPlayerDie;
        player.EOnSpawn += OnPlayerRespawn;
        // A human's evolved skills change their buttons.
        if (player.controller is HumanController) ((HumanController)player.controller).EOnSkillChanged += ChangeButtonSkill;
        // An already active player gets the spawn setup now instead of waiting for its spawn
        // event.
        if (player.gameObject.activeSelf) OnPlayerRespawn(null);
    }

    public void SetSkillButton(SkillButton sb, SkillSetter skillSetter)
    {
        sb.SetSkill(skillSetter);
    }

    public void ChangeButtonSkill(SkillSetter oldSkill, SkillSetter newSkill)
    {
        // FindIndex returns -1 when no button holds oldSkill, and the indexer then throws, so
        // oldSkill must be on a button.
        int index = skillButtons.FindIndex(i => i.skillSetter == oldSkill);
        skillButtons[index].SetSkill(newSkill);
    }

    public void OnGameEnviorementCreated(GameObject background)
    {
        this.background = background.transform;
    }

    void LateUpdate()
    {
        // Tracing takes priority over free mode; both check the Escape key for the leave dialog.
        if (tracePlayer)
        {
            cam.transform.position = player.transform.position + cameraOffset;
            CheckExit();
        }
        else if (freeAspectMode)
        {
            CheckExit();
            // Touch panning runs only on Android and iPhone players, and only the first touch is
            // read; viewport coordinates run from 0 to 1 across the screen.
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if (Input.touchCount > 0)
                {
                    touch = Input.GetTouch(0);
                    switch (touch.phase)
                    {
                        case UnityEngine.TouchPhase.Began:
                            firstMousePos = Camera.main.ScreenToViewportPoint(touch.position);
                            firstCamPos = Camera.main.transform.position;
                            break;
                        case UnityEngine.TouchPhase.Moved:
                            currentMousePos = Camera.main.ScreenToViewportPoint(touch.position);
                            // With depth unchanged, the camera sits this far from its start after
                            // the last pan, so it follows only while the drag is at least that
                            // long; dragging back toward the start leaves it in place.
                            if (Vector3.Distance(firstCamPos, Camera.main.transform.position) <= Vector3.Distance(firstMousePos, currentMousePos))
                            {
                                // The camera moves opposite the finger by the viewport delta in
                                // world units: with camera x at 10 and a drag from viewport x 0.5
                                // to 0.3, the target x is 10.2; depth comes from cameraOffset.
                                goVec = new Vector3(firstCamPos.x + firstMousePos.x - currentMousePos.x, firstCamPos.y + firstMousePos.y - currentMousePos.y, cameraOffset.z);
                                // The target must lie within the background rectangle, centered on
                                // its position with its local scale as size; a target outside is
                                // dropped, not clamped.
                                if (goVec.x <= (background.position.x + background.localScale.x / 2f))
                                {
                                    if (goVec.x >= (background.position.x - background.localScale.x / 2f))
                                    {
                                        if (goVec.y <= (background.position.y + background.localScale.y / 2f))
                                        {
                                            if (goVec.y >= (background.position.y - background.localScale.y / 2f))
                                            {
                                                cam.transform.position = goVec;
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        case UnityEngine.TouchPhase.Ended:
                            break;
                    }
                }
            }

            // Mouse panning runs on every platform, after any touch handling, with the same rules
            // as the touch branch.
            if (Input.GetMouseButtonDown(0))
            {
                firstClick = true;
                firstMousePos = Camera.main.ScreenToViewportPoint(Input.mousePosition);
                firstCamPos = Camera.main.transform.position;
            }
            else if (Input.GetMouseButton(0) && firstClick)
            {
                currentMousePos = Camera.main.ScreenToViewportPoint(Input.mousePosition);

                if (Vector3.Distance(firstCamPos, Camera.main.transform.position) <= Vector3.Distance(firstMousePos, currentMousePos))
                {
                    goVec = new Vector3(firstCamPos.x + firstMousePos.x - currentMousePos.x, firstCamPos.y + firstMousePos.y - currentMousePos.y, cameraOffset.z);
                    if (goVec.x <= (background.position.x + background.localScale.x / 2f))
                    {
                        if (goVec.x >= (background.position.x - background.localScale.x / 2f))
                        {
                            if (goVec.y <= (background.position.y + background.localScale.y / 2f))
                            {
                                if (goVec.y >= (background.position.y - background.localScale.y / 2f))
                                {
                                    cam.transform.position = goVec;
                                }
                            }
                        }
                    }
                }
            }
            else if (Input.GetMouseButtonDown(0))
            {
                firstClick = false;
            }
        }
    }

    /// <summary>
    /// Escape is read on key release; Unity also reports the Android back button as Escape.
    /// </summary>
    void CheckExit()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            leaveDialog.SetActive(true);
        }
    }

    public void SetEnablityOfCameraTracer(bool situation)
    {
        tracePlayer = situation;
    }

    public void ActivateJoystick()
    {
        // Also shows the scoreboard button, which the mouse path does not.
        androidButtons.SetActive(true);
        scoreboardButton.SetActive(true);
        joystick.EOnDrag += new InputController.DOnDrag(ControllerOnDrag);
        joystick.EOnUp += new InputController.DOnUp(ControllerOnRelaese);
    }

    public void ActivateMouse()
    {
        mouseController.gameObject.SetActive(true);
        mouseController.EOnDrag += new InputController.DOnDrag(ControllerOnDrag);
        mouseController.EOnUp += new InputController.DOnUp(ControllerOnRelaese);
    }

    /// <summary>
    /// The 2D direction widens to a Vector3 with z 0 on its way to the subscribers.
    /// </summary>
    public void ControllerOnDrag(Vector2 direction)
    {
        onDirectionChanged(direction);
    }

    public void ControllerOnRelaese()
    {
        // A release sends a zero vector as the new direction.
        onDirectionChanged(Vector2.zero);
    }
}
