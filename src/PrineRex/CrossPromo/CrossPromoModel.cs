/*
 * Decides whether and which cross-promoted game to show, and keeps clicks and the day an
 * interstitial last appeared in its JSON save. Init must run first. It builds both randomizers
 * over the shared config and save, picks one by config.randomMode, subscribes to config changes
 * and starts the image loads. Images load only for games not yet clicked, and a game becomes
 * pickable once both of its sprites have arrived.
 */
using System;
using JetBrains.Annotations;
using PrineRex.Config;
using PrineRex.LevelPacks;
using PrineRex.Utils.Structures;
using PrineRex.Windows;
using UnityEngine;

namespace PrineRex.CrossPromo
{
    [UsedImplicitly]
    public class CrossPromoModel : JSONSave<CrossPromoSave>
    {
        [Inject] private CrossPromoConfig config;
        [Inject] private LevelPacksModel levelPacksModel;
        [Inject] private WindowFactory windowFactory;
        
        private ICrossPromoRandomizer sameForAll;
        private ICrossPromoRandomizer randomPerPlacement;
        private ICrossPromoRandomizer randomizer;
        /// <summary>
        /// Uses the day of year only, from local time, so the value runs from 1 to 366.
        /// </summary>
        private static int CurrentDayOfYear => DateTime.Now.DayOfYear;
        
        public CrossPromoModel() : base("CrossPromo.Save")
        { }

        public void Init()
        {
            sameForAll = new CrossPromoRandomizer.SameForAll(config, save);
            randomPerPlacement = new CrossPromoRandomizer.RandomPerPlacement(config, save);
            
            config.OnChanged += OnConfigChanged;
            // randomMode is read only here, so a later config change reloads images but keeps the
            // randomizer chosen at Init.
            RefreshRandomizer();
            LoadImages();
        }

        public CrossPromoData GetData() => randomizer.GetData();

        public void SetClicked(CrossPromoData data)
        {
            save.SetClicked(data.gameName);
            Save();
        }

        public bool CanShow(CrossPromoPlacement placement)
        {
            // Only interstitials are gated by day, progress and config; other placements need only
            // an eligible game. Example: minLevelsCompleted 5 with 3 completed levels blocks the
            // interstitial, yet a banner can still show.
            if (placement == CrossPromoPlacement.Interstitial)
            {
                if (save.showDay == CurrentDayOfYear)
                {
                    return false;
                }
                if(levelPacksModel.NumCompletedLevels() <  config.minLevelsCompleted)
                {
                    return false;
                }
                if (!config.IsPlacementEnabled(placement))
                {
                    return false;
                }
            }
            
            // Returns true as soon as one game is ready, unclicked and has positive weight. If no
            // game qualifies, every placement is refused.
            foreach (CrossPromoData data in config.datas)
            {
                if(data.IsReady && !save.IsClicked(data.gameName) && data.weight > 0)
                {
                    return true;
                }
            }

            return false;
        }

        public bool TryShowInterstitial()
        {
            if (!CanShow(CrossPromoPlacement.Interstitial))
            {
                return false;
            }
            windowFactory.CreateWindow<CrossPromoWindow>().Show();
            // The day is stamped after the window is shown, so CanShow refuses a second
            // interstitial until the day of year changes.
            save.showDay = CurrentDayOfYear;
            Save();
            return true;
        }

        private void OnConfigChanged(AbstractConfig config)
        {
            LoadImages();
        }

        private void RefreshRandomizer()
        {
            switch (config.randomMode)
            {
                case CrossPromoRandomMode.RandomPerPlacement:
                    randomizer = randomPerPlacement;
                    break;
                case CrossPromoRandomMode.SameForAll:
                    randomizer = sameForAll;
                    break;
            }
        }

        private void LoadImages()
        {
            foreach (CrossPromoData data in config.datas)
            {
                if(!save.IsClicked(data.gameName))
                {
                    ImageCache.Load(data.interstitial.imageUrl, sprite =>
                    {
                        data.interstitial.image = sprite;
                    });
                    ImageCache.Load(data.banner.imageUrl, sprite =>
                    {
                        data.banner.image = sprite;
                    });
                }
            }
        }
    }
}
