/*
 * Hides the given object two seconds after login.
 */
using UnityEngine;

public class FirstImage : MonoBehaviour
{
    public GameObject obje;

    public void OnLogin()
    {
        Invoke("Close", 2);
    }

    public void Close()
    {
        obje.SetActive(false);
    }
}
