using UnityEngine;

public class AutoDestroyEffect : MonoBehaviour
{
    ParticleSystem particle;

    // Use this for initialization
    void Start()
    {
        particle = GetComponent<ParticleSystem>();
    }
	
    // Update is called once per frame
    void Update()
    {
        // Destroys itself the first frame the particles are not playing, even if they never
        // started.
        if (particle.isPlaying == false)
        {
            Destroy(gameObject);
        }
    }
}
