/*
 * Moves the assigned transform to a preset world position for the menu scene or for the wardrobe
 * scene.
 */
using UnityEngine;

public class EditorPositioner : MonoBehaviour
{
    public Transform objeTransform;

    public Vector3 menuPos;
    public Vector3 wardrobePos;

    public void OnMenuScene()
    {
        objeTransform.position = menuPos;
    }

    public void OnWardrobeScene()
    {
        objeTransform.position = wardrobePos;
    }
}
