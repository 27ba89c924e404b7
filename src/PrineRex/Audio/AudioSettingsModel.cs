/*
 * Front for the sfx and music toggles. Writes go to AudioSwitch, which persists them, and every
 * change is pushed to AudioManager's snapshots and then announced through OnRefresh. SetMusic with
 * save false changes only what the mixer plays; the stored setting and MusicEnabled stay
 * untouched.
 */
using JetBrains.Annotations;
using PrineRex.Utils.Extensions;
using UnityEngine;
using UnityEngine.Events;


namespace PrineRex.Audio
{
    [UsedImplicitly]
    public class AudioSettingsModel
    {
        [Inject] private AudioManager audioManager;
        public UnityAction OnRefresh;

        private readonly AudioSwitch audioSwitch = new AudioSwitch();


        public void Init()
        {
            Refresh();
        }


        public void ToggleSfx()
        {
            SetSfx(!SfxEnabled);
        }


        public void ToggleMusic()
        {
            SetMusic(!MusicEnabled);
        }


        public void SetSfx(bool enabled)
        {
            audioSwitch.SetSfxEnabled(enabled);
            Refresh();
        }


        /// <summary>
        /// save false is what the ad commands use: music is muted or restored without overwriting
        /// the player's stored choice.
        /// </summary>
        public void SetMusic(bool enabled, bool save = true)
        {
            if(save)
            {
            	audioSwitch.SetMusicEnabled(enabled);
                Refresh();
            }
            else
            {
            	Refresh(enabled);
            }
        }


        public bool SfxEnabled
        {
            get { return audioSwitch.SfxEnabled; }
        }

        public bool MusicEnabled
        {
            get { return audioSwitch.MusicEnabled; }
        }


        private void Refresh()
        {
            Refresh(audioSwitch.MusicEnabled);
        }


        /// <summary>
        /// Sfx always comes from the stored setting; only music can take a value that is not saved.
        /// The mixer is updated before OnRefresh listeners run.
        /// </summary>
        private void Refresh(bool musicEnabled)
        {
        	audioManager.Refresh(audioSwitch.SfxEnabled, musicEnabled);
            OnRefresh.Dispatch();
        }
    }
}
