/*
 * Emits NumberOfParticles from the required ParticleSystem on every collision.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class EmitParticlesOnHit : MonoBehaviour {
    public int NumberOfParticles = 30;


    private void OnCollisionEnter(Collision c)
    {
        GetComponent<ParticleSystem>().Emit(NumberOfParticles);
    }

}
