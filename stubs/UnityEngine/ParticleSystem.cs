// Stand-in for UnityEngine's ParticleSystem (plays for one simulated second, nothing drawn).
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        const float Duration = 1f;
        [System.NonSerialized] float start = -1f;
        [System.NonSerialized] bool stopped;

        public bool isPlaying
        {
            get
            {
                if (stopped) return false;
                if (start < 0f) start = Time.time;
                return Time.time - start < Duration;
            }
        }
        public void Stop() { stopped = true; }
    }
}
