// Stand-in for UnityEngine's AudioSource: prints one line per Play/PlayOneShot/Stop (channel = object name#source index); isPlaying follows Time.time.
using UnityEngine.Audio;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;
        public AudioMixerGroup outputAudioMixerGroup;
        bool playing;
        float end, oneShotEnd = -1f;

        public bool isPlaying => (playing && (loop || Time.time < end)) || Time.time < oneShotEnd;

        public void Play()
        {
            Log("Play", clip);
            playing = clip != null;
            if (playing) end = Time.time + clip.length;
        }

        public void PlayOneShot(AudioClip c)
        {
            Log("PlayOneShot", c);
            if (c != null) oneShotEnd = System.Math.Max(oneShotEnd, Time.time + c.length);
        }

        public void Stop()
        {
            Log("Stop", clip);
            playing = false;
            oneShotEnd = -1f;
        }

        void Log(string what, AudioClip c)
        {
            int i = 0;
            foreach (Component s in gameObject.comps)
            {
                if (s == this) break;
                if (s is AudioSource && !s.IsDestroyed) i++;
            }
            System.Console.WriteLine("[Audio] " + what + " " + (c != null ? c.name : "(none)") + " on " + gameObject.name + "#" + i);
        }
    }
}
