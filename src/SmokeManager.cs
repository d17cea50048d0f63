/*
 * Scales the child particle system's emission and speed with a smoke level clamped to the range 0
 * to 1.
 */
using UnityEngine;

public class SmokeManager : MonoBehaviour 
{
    private ParticleSystem localParticleSystem;
    public float maxEmissionRate = 25;

    private void Awake()
    {
        localParticleSystem = GetComponentInChildren<ParticleSystem>();
    }

    public void SetNormalisedSmoke(float newSmokeValue)
    {
        newSmokeValue = Mathf.Clamp01(newSmokeValue);

        // A level of 0 gives 2 particles per second at speed 12, and a level of 1 with the default
        // maximum gives 27 at speed 22.
        localParticleSystem.emissionRate = 2f + maxEmissionRate * newSmokeValue;
        localParticleSystem.startSpeed = 12f + 10f * newSmokeValue;
    }
}
