// Stand-in for UnityEngine's AudioSource: prints one line per Play/PlayOneShot/Stop (channel = object name#source index); isPlaying follows Time.time.
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        static readonly List<AudioSource> all = new List<AudioSource>();
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;
        public AudioMixerGroup outputAudioMixerGroup;
        bool playing;
        float end, oneShotEnd = -1f;

        public AudioSource() { all.Add(this); }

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
            all.RemoveAll(s => s == null);
            int i = 0;
            foreach (AudioSource s in all)
            {
                if (s == this) break;
                if (s.gameObject == gameObject) i++;
            }
            System.Console.WriteLine("[Audio] " + what + " " + (c != null ? c.name : "(none)") + " on " + gameObject.name + "#" + i);
        }
    }
}
