/*
 * Stores the sfx and music toggles in player prefs through BoolPP, both defaulting to on, and
 * reads them back as plain bools.
 */
using PrineRex.PlayerPrefs;

namespace PrineRex.Audio
{
    internal class AudioSwitch
    {
        /// <summary>
        /// Keys are PrineRex.Audio.SfxEnabled and PrineRex.Audio.MusicEnabled; renaming
        /// them drops saved settings.
        /// </summary>
        private readonly BoolPP sfxEnabled = new BoolPP(nameof(PrineRex) + "." + nameof(Audio) + "." + "SfxEnabled", true);
        private readonly BoolPP musicEnabled = new BoolPP(nameof(PrineRex) + "." + nameof(Audio) + "." + "MusicEnabled", true);


        public void SetSfxEnabled(bool value)
        {
            sfxEnabled.Value = value;
        }


        public void SetMusicEnabled(bool value)
        {
            musicEnabled.Value = value;
        }


        /// <summary>
        /// The getters return the BoolPP fields directly and rely on BoolPP converting to bool.
        /// </summary>
        public bool MusicEnabled
        {
            get { return musicEnabled; }
        }

        public bool SfxEnabled
        {
            get { return sfxEnabled; }
        }
    }
}
