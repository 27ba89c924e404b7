/*
 * Serializable pair of a clip and its playback volume, which the inspector limits to 0–1.
 */
using System;
using UnityEngine;


namespace PrineRex.Audio
{
    [Serializable]
    public class AudioClipData
    {
        public AudioClip clip;
        [Range(0f, 1f)]
        public float volume = 1.0f;


        public AudioClipData(AudioClip clip = null, float volume = 1f)
        {
            this.clip = clip;
            this.volume = volume;
        }
    }
}
