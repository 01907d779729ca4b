/*
 * Starts the particle system on true only when it is not already playing, and stops it on false.
 */
using UnityEngine;

public class ParticleSystemTrigger : MonoBehaviour
{
    public ParticleSystem particleSystem;
    public void TriggerParticleSystem(bool value)
    {
        if(value){
            if(!particleSystem.isPlaying)
                particleSystem.Play();
            
        }
        else{
            particleSystem.Stop();
        }
    }
}
