/*
 * Opens the exit confirmation dialog when Escape is pressed, which is also the Android back key.
 * LeaveGame quits the application.
 */
using UnityEngine;

public class ExitManager : MonoBehaviour
{
    public GameObject exitDialog;

    public void TryToExit()
    {
        exitDialog.SetActive(true);
    }

    public void LeaveGame()
    {
       Application.Quit();
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            TryToExit();
        }
    }
}
