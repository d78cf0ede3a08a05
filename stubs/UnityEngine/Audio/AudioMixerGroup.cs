// Stand-in for UnityEngine.Audio's AudioMixerGroup: a named routing target, no mixing.
namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object { }
}
