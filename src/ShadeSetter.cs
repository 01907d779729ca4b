/*
 * Tints the player's sprites while a shade effect is on. It caches every SpriteRenderer under the
 * body each time body parts are attached. It sets them to shadeColor when shade starts, and back
 * to white when shade ends or the player respawns.
 */
using UnityEngine;

public class ShadeSetter : MonoBehaviour
{
    public Transform playerBody;
    public Color shadeColor;
    public BodyPartAttacher bodyPartAttacher;
    public Player player;
    public EffectSetter effectSetter;

    private SpriteRenderer[] renderers;
    
    private void Awake()
    {
        player.EOnSpawn += OnPlayerRespawn;
        effectSetter.EOnShade += OnShade;
        bodyPartAttacher.EOnBodyPartsAttached += OnBodyPartsAttached;
    }

    public void OnBodyPartsAttached()
    {
        // The cache is refreshed on each attach, so newly attached parts are tinted too.
        renderers = playerBody.GetComponentsInChildren<SpriteRenderer>();
    }

    public void OnShade(EffectRunner effectRunner, bool value)
    {
        if (value)
        {
            for (int a = 0; a < renderers.Length; a++)
            {
                renderers[a].color = shadeColor;
            }
        }
        else
        {
            for (int a = 0; a < renderers.Length; a++)
            {
                renderers[a].color = Color.white;
            }
        }
            
    }

    public void OnPlayerRespawn(IOUtils.Spawnable source)
    {
        for (int a = 0; a < renderers.Length; a++)
        {
            renderers[a].color = Color.white;
        }
    }
}
