/*
 * Destroys its GameObject once the attached particle system has no live particles, checked on
 * every physics step.
 */
using UnityEngine;

public class ParticleSystemAutoDestroy : MonoBehaviour {

    private ParticleSystem ps;

    void Start () {
        ps = GetComponent<ParticleSystem>();
    }
    
    void FixedUpdate () {
        if (ps != null) {
            if (!ps.IsAlive()) {
                Destroy(gameObject);
            }
        }
    }
    
}
