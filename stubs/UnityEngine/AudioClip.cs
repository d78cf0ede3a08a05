// Stand-in for UnityEngine's AudioClip: a named blank clip with a length in seconds.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length = 1f;
        public AudioClip(string name, float length = 1f) { this.name = name; this.length = length; }
    }
}
