// Stand-in of the Unity engine: audio. Nothing is heard; sources keep their clip, volume and playing time.
using System;

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object { }
}

namespace UnityEngine
{
    /// <summary>A blank clip with a name and a length in seconds (made by the host).</summary>
    public class AudioClip : Object
    {
        internal float lengthField;
        public float length { get { return lengthField; } }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
    }

    /// <summary>Plays its clip from Play (after the delay of Play(ulong), in samples at 44.1 kHz); a clip that does not loop stops after its length.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public UnityEngine.Audio.AudioMixerGroup outputAudioMixerGroup;
        [NonSerialized] bool playing;
        [NonSerialized] float time;

        public bool isPlaying { get { return playing && time >= 0; } }

        public void Play() { Play(0); }

        public void Play(ulong delay)
        {
            playing = clip != null;
            time = -(float)delay / 44100f;
        }

        public void Stop() { playing = false; }

        internal override void EngineUpdate()
        {
            if (!playing) return;
            time += Time.deltaTime;
            if (!loop && time >= clip.length) playing = false;
        }
    }
}
