/*
 * Asset that picks one of four mixer snapshots from the sfx and music toggles, and exposes the two
 * mixer groups that sources are routed into. AudioModule loads it from Resources,
 * AudioSettingsModel drives Refresh, and AudioSourceFactory reads the groups.
 */
using UnityEngine;
using UnityEngine.Audio;


namespace PrineRex.Audio
{
    [CreateAssetMenu(fileName = "AudioManager", menuName = "PrineRex/AudioManager")]
    public class AudioManager : ScriptableObject
    {
        [SerializeField] private AudioMixerSnapshot both;
        [SerializeField] private AudioMixerSnapshot sfx;
        [SerializeField] private AudioMixerSnapshot music;
        [SerializeField] private AudioMixerSnapshot none;

        [SerializeField] private AudioMixerGroup sfxGroup;
        [SerializeField] private AudioMixerGroup musicGroup;

        [SerializeField] private float transitionDuration = 0.1f;


        public AudioMixerGroup SfxGroup
        {
            get { return sfxGroup; }
        }

        public AudioMixerGroup MusicGroup
        {
            get { return musicGroup; }
        }


        /// <summary>
        /// Exactly one snapshot is chosen per call, checked in the order both, sfx only, music
        /// only, none. For example, sfx off and music on transitions to the music snapshot over
        /// transitionDuration seconds.
        /// </summary>
        public void Refresh(bool sfxEnabled, bool musicEnabled)
        {
            if(sfxEnabled && musicEnabled)
            {
                both.TransitionTo(transitionDuration);
                return;
            }

			if(sfxEnabled)
            {
                sfx.TransitionTo(transitionDuration);
                return;
            }

            if(musicEnabled)
            {
                music.TransitionTo(transitionDuration);
                return;
            }

			none.TransitionTo(transitionDuration);
        }
    }
}
