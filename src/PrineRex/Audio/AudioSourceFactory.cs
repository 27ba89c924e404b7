/*
 * Configures AudioSources from the base TapFactory either for looping music or for one-shot
 * effects, and routes each into AudioManager's matching mixer group. Before handing a source back
 * to the base release, it stops the source and clears its clip.
 */
using PrineRex.Strange;
using UnityEngine;
using UnityEngine.Audio;


namespace PrineRex.Audio
{
    public class AudioSourceFactory : TapFactory<AudioSource>
    {
        [Inject] private AudioManager audioManager;


        public AudioSource GetMusicSource(float volume = 1f)
        {
            AudioSource audioSource = GetInstance();
            audioSource.loop = true;
            audioSource.volume = volume;
            audioSource.outputAudioMixerGroup = audioManager.MusicGroup;

            return audioSource;
        }


        /// <summary>
        /// Each getter sets loop, volume and mixer group itself, so nothing depends on how the
        /// returned instance was configured before.
        /// </summary>
        public AudioSource GetSfxSource(float volume = 1f)
        {
            AudioSource audioSource = GetInstance();
            audioSource.loop = false;
            audioSource.volume = volume;
            audioSource.outputAudioMixerGroup = audioManager.SfxGroup;

            return audioSource;
        }


        public override void ReleaseInstance(AudioSource instance)
        {
            instance.Stop();
            instance.clip = null;

        	base.ReleaseInstance(instance);
        }
    }
}
