/*
 * Plays sound effects and music on sources borrowed from AudioSourceFactory. Each sfx source is
 * handed back by a coroutine once its clip should have finished. The single music source is kept
 * in a field and handed back only when the next track replaces it.
 */
using System.Collections;
using JetBrains.Annotations;
using PrineRex.Utils.Behaviours;
using UnityEngine;


namespace PrineRex.Audio
{
    [UsedImplicitly]
    public class AudioPlayerModel
    {
        [Inject] private AudioSourceFactory audioSourceFactory;

        private AudioSource musicSource;


        public AudioSource PlaySfx(AudioClip clip, float volume = 1f, float delay = 0f)
        {
            return PlaySfx(new AudioClipData(clip, volume), delay);
        }


        /// <summary>
        /// The clip must be non-null, since its length sets the release time. A 1.5-second clip
        /// with a 0.5-second delay is released after 2 seconds.
        /// </summary>
        public AudioSource PlaySfx(AudioClipData clipData, float delay = 0f)
        {
            AudioSource audioSource = audioSourceFactory.GetSfxSource(clipData.volume);
            audioSource.clip = clipData.clip;
            audioSource.PlayDelayed(delay);

            CoroutineManager.StartCoroutine(ReleaseInstanceCor(audioSource, clipData.clip.length + delay));

            return audioSource;
        }


        private IEnumerator ReleaseInstanceCor(AudioSource source, float delay)
        {
            yield return new WaitForSeconds(delay);
            audioSourceFactory.ReleaseInstance(source);
        }


        public AudioSource PlayMusic(AudioClip clip, float volume = 1f)
        {
            // Releasing the previous source first means at most one music source is held here at a
            // time.
            if(musicSource != null)
            {
                audioSourceFactory.ReleaseInstance(musicSource);
            }

            musicSource = audioSourceFactory.GetMusicSource(volume);
            musicSource.clip = clip;
            musicSource.Play();

            return musicSource;
        }
    }
}
