/*
 * Registers the audio services and maps signals to audio commands: ads mute and restore music,
 * window show and hide go to the window sfx command, and tab changes play the tab sound.
 * Initialize pushes the saved settings to the mixer.
 */
using PrineRex.Ads;
using PrineRex.Strange;
using PrineRex.Tab;
using PrineRex.Windows;
using UnityEngine;


namespace PrineRex.Audio
{
    public class AudioModule : ContextModule
    {
        public override void MapBindings()
        {
            // FindObjectOfType binds whichever AudioSourceFactory is in the loaded scene.
            injectionBinder.Bind<AudioSourceFactory>().ToValue(Object.FindObjectOfType<AudioSourceFactory>());

            // Index 0 requires at least one AudioManager asset under a Resources folder; if there
            // are several, only the first found is used.
            injectionBinder.Bind<AudioManager>().ToValue(Resources.LoadAll<AudioManager>(string.Empty)[0]);
            injectionBinder.Bind<AudioSettingsModel>().ToSingleton();
            injectionBinder.Bind<AudioPlayerModel>().ToSingleton();

            this.BindSignalToCommand<AdShownSignal, MuteMusicCommand>();
            this.BindSignalToCommand<AdCompleteSignal, RestoreMusicCommand>();
            
            this.BindSignalToCommand<WindowShownSignal, PlayWindowSfxCommand>();
            this.BindSignalToCommand<WindowHiddenSignal, PlayWindowSfxCommand>();

            this.BindSignalToCommand<TabShowingSignal, PlayTabChangeSfxCommand>();
        }


        public override void Initialize()
        {
            this.GetInstance<AudioSettingsModel>().Init();
        }
    }
}
