// Stand-in for the Unity engine's audio (AudioSource, AudioListener, UnityEngine.Audio mixer types): they hold values and playing state; nothing sounds.
using UnityEngine.Audio;

namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public AudioMixerGroup outputAudioMixerGroup { get; set; }
        public float volume { get; set; } = 1;
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = clip != null;
        public void PlayDelayed(float delay) => Play();
        public void PlayOneShot(AudioClip clip) { }
        public void Stop() => isPlaying = false;
    }

    public sealed class AudioListener : Behaviour { }
}

namespace UnityEngine.Audio
{
    public class AudioMixerSnapshot : Object
    {
        // The snapshot that the mixer last moved to, for the host to read.
        public static AudioMixerSnapshot Current { get; private set; }
        public void TransitionTo(float timeToReach) => Current = this;
    }

    public class AudioMixerGroup : Object { }
}
