/*
 * Base for the ad audio commands. Muting records the current music setting and restoring reapplies
 * it, and neither saves.
 */
using PrineRex.Strange;
using PrineRex.Utils.Behaviours;
using UnityEngine;


namespace PrineRex.Audio
{
    public abstract class OnAdAudioCommand : TapCommand
    {
        [Inject] protected AudioSettingsModel audioSettingsModel;
        /// <summary>
        /// Static, so the value recorded by a MuteMusicCommand instance is visible to a later
        /// RestoreMusicCommand instance.
        /// </summary>
        private static bool lastMusicSetting;
        private static bool initialized;


        protected void MuteMusic()
        {
            initialized = true;
            // MusicEnabled reports the stored setting, which muting without saving never changes,
            // so a second mute before a restore still records the player's choice.
            lastMusicSetting = audioSettingsModel.MusicEnabled;
            SetMusic(false);
        }


        protected void RestoreMusic()
        {
            if(initialized)
            {
            	SetMusic(lastMusicSetting);
            }
        }


        private void SetMusic(bool value)
        {
            audioSettingsModel.SetMusic(value, false);
        }
    }
}
