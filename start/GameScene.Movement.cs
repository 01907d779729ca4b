/*
 * Builds the human player's view and controls: an orthographic main camera, a MouseController that
 * starts inactive, and a CameraFocuser that is handed the camera, the five skill buttons and the
 * hidden phone controls. One skillButtons list is shared by this class, the focuser and the mouse
 * controller, so all three see the same buttons in the same order. The event hookups come last,
 * after every field they rely on has been assigned.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Moving the human: the main camera, the camera focuser that follows the focused player and
/// routes the mouse (or, on phones, the joystick) to its controller, and the player's buttons.
/// </summary>
public partial class GameScene
{
    public Camera mainCamera;
    public CameraFocuser cameraFocuser;
    public MouseController mouseController;
    public FixedJoystick joystick;
    public readonly List<SkillButton> skillButtons = new List<SkillButton>();
    public readonly GameEvent activateScoreTable = Event("ActivateScoreTable"), deactivateScoreTable = Event("DeactivateScoreTable");

    private void BuildMovement()
    {
        GameObject game = gameStage.gameObject;
        GameObject cameraObje = Child(root, "MainCamera");
        // Unity's Camera.main looks a camera up by the "MainCamera" tag, so this tag is what lets
        // other code find this camera that way.
        cameraObje.tag = "MainCamera";
        mainCamera = cameraObje.AddComponent<Camera>();
        mainCamera.orthographic = true;
        // With an orthographic size of 5 the view is 10 world units tall, whatever the screen's
        // aspect.
        mainCamera.orthographicSize = 5f;
        // A z of -10 puts the camera in front of the z = 0 plane, looking along +z.
        cameraObje.transform.position = new Vector3(0f, 0f, -10f);

        GameObject mouse = Child(game, "MouseController");
        mouseController = mouse.AddComponent<MouseController>();
        mouseController.onActivateScoreTable = activateScoreTable;
        mouseController.onDeactivateScoreTable = deactivateScoreTable;
        // The mouse controller's object starts inactive, and nothing in this method turns it back
        // on.
        mouse.SetActive(false);

        cameraFocuser = Child(game, "CameraFocuser").AddComponent<CameraFocuser>();
        cameraFocuser.cam = mainCamera;
        // The offset repeats the camera's starting z of -10.
        cameraFocuser.cameraOffset = new Vector3(0f, 0f, -10f);
        cameraFocuser.humanType = humanType;
        cameraFocuser.leaveDialog = exitManager.exitDialog;
        cameraFocuser.mouseController = mouseController;

        // The skill buttons, one for each of the keys Q, W, E, R and F.
        GameObject buttons = Child(game, "PlayerButtons", typeof(RectTransform));
        // One button per key, added in this order, so skillButtons[0] is Q and skillButtons[4] is
        // F.
        foreach (string key in new[] { "Q", "W", "E", "R", "F" })
        {
            SkillButton skillButton = NewSkillButton(buttons, "Skill" + key);
            skillButton.cameraFocuser = cameraFocuser;
            skillButtons.Add(skillButton);
        }
        // The buttons' parent starts hidden; the focuser gets it as playerButtonsParent, together
        // with the list.
        buttons.SetActive(false);
        cameraFocuser.playerButtonsParent = buttons;
        cameraFocuser.skillButtons = skillButtons;
        mouseController.skillButtons = skillButtons;

        // The phone's controls: the joystick and a scoreboard button, shown only on Android.
        GameObject android = Child(game, "AndroidButtons", typeof(RectTransform));
        joystick = Child(android, "Joystick", typeof(RectTransform)).AddComponent<FixedJoystick>();
        joystick.background = (RectTransform)Child(joystick.gameObject, "Background", typeof(RectTransform)).transform;
        // The background is 200 by 200 units, and the handle is its child, not the joystick's.
        joystick.background.sizeDelta = new Vector2(200f, 200f);
        joystick.handle = (RectTransform)Child(joystick.background.gameObject, "Handle", typeof(RectTransform)).transform;
        cameraFocuser.scoreboardButton = Child(android, "ScoreboardButton", typeof(RectTransform));
        // Like the player buttons, the phone controls start inactive and are handed to the focuser
        // as one parent.
        android.SetActive(false);
        cameraFocuser.androidButtons = android;
        cameraFocuser.joystick = joystick;

        Listen(cameraFocuserChanged, cameraFocuser.SetFocus);
        Listen(gameBackgroundCreated, cameraFocuser.OnGameEnviorementCreated);
        Listen(matchStarted, mouseController.OnGameStarted);
        // The game end reuses GameStarted with false rather than a method of its own.
        Listen(gameEnd, () => mouseController.GameStarted(false));
    }
}
