/*
 * Forwards a parameterless DisableObject call to the skill controller's DestroySkillObject.
 */
using UnityEngine;

public class SkillAnimatorController : MonoBehaviour
{
    public SkillObjeController skillObjeController;

    public void DisableObject()
    {
        skillObjeController.DestroySkillObject();
    }

}
