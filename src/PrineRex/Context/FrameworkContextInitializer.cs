/*
 * Runs the app's startup sequence once the context is ready. It initialises geo and the API
 * bridge, logs an AppStart event, fixes the frame rate and the DOTween capacity, then picks the
 * first screen from saved progress. If a saved current level exists and its pack is unlocked, the
 * gameplay tab opens and that level is loaded. Otherwise the level packs tab opens with the
 * locked-pack notice for the current pack. Background music starts last.
 */
using DG.Tweening;
using JetBrains.Annotations;
using PrineRex.Api;
using PrineRex.Audio;
using PrineRex.LevelPackEconomy;
using PrineRex.LevelPacks;
using PrineRex.Strange;
using PrineRex.Tab;
using PrineRex.Utils.Behaviours;
using PrineRex.Utils.Structures;
using PrineRex.Utils.Tools;
using UnityEngine;

namespace PrineRex.Context
{
    public class FrameworkContextInitializer : IContextInitializer
    {
        [Inject] private Gameplay.LoadGameplaySignal loadGameplay;
        [Inject] private TabModel tabModel;
        [Inject] private strange.extensions.injector.api.IInjectionBinder injectionBinder;
        [Inject] private LevelPacksModel levelPacksModel;
        [Inject] private Analytics.IAnalyticsService analyticsService;
        [Inject] private AudioPlayerModel audioPlayerModel;
        [Inject] private ShowLevelPackLockedSignal showLevelPackLocked;
        
        public void InitializeContext()
        {
            Geo.Initialize();
            analyticsService.LogEvent(Analytics.AnalyticsEvent.Create("AppStart").Parameter("firebaseDependencies", FirebaseDependencies.Check()));
            Application.targetFrameRate = 60;
            // The 60 fps target is set again every time focus returns, not only at startup.
            ApplicationFocusManager.ApplicationFocusChanged += delegate(bool focus)
            {
                if (focus)
                {
                    Application.targetFrameRate = 60;
                }
            };
            //DOTween
            DOTween.SetTweensCapacity(500, 150);
            // TApi receives the injection binder here, before any signal below is dispatched.
            TApi.Init(injectionBinder);

            Tuple<int, int> currentLevel = levelPacksModel.CurrentLevel();
            if (currentLevel != null && levelPacksModel.IsPackUnlocked(currentLevel.first))
            {
                tabModel.ShowTab(TabType.Gameplay, false);
                loadGameplay.Dispatch(currentLevel);
            }
            else
            {
                tabModel.ShowTab(TabType.LevelPacks, false);
                showLevelPackLocked.Dispatch(levelPacksModel.CurrentPack());
            }

            audioPlayerModel.PlayMusic(Resources.Load<AudioClip>("Music"), 1f);
        }
    }
}
