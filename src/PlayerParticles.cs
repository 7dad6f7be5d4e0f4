using UnityEngine;




/// <summary>
/// Keeps the particle emitter drawn just behind the player and emitting only while enabled.
/// </summary>
public class PlayerParticles : MonoBehaviour {
    Renderer particles;

    ParticleSystem emitter;

    
    void Awake() 
    {
        emitter = GetComponent<ParticleSystem>();
        particles = emitter.GetComponent<Renderer>();
    }

    void OnEnable()
    {

        particles.sortingLayerName = "Player";
        // -1 puts the particles behind the player sprite on the same "Player" layer.
        particles.sortingOrder = -1;

        //below only necessary if particle prefab disabled by default in editor
        emitter.enableEmission = true;
    }

    void OnDisable()
    {
        emitter.enableEmission = false;
    }
    

}
