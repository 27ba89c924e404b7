/*
 * Holds the designer-set cross-promotion settings: how games are picked, the level threshold, the
 * promoted games and which placements are on. Each CrossPromoData pairs a game's URL and pick
 * weight with one image entry per format. The image URLs come from the asset, while the sprites
 * are filled in at runtime, and a game counts as ready only once both of its sprites exist.
 */
using System;
using System.Linq;
using PrineRex.Config;
using UnityEngine;

namespace PrineRex.CrossPromo
{
    [CreateAssetMenu(fileName = "CrossPromoConfig", menuName = "PrineRex/CrossPromoConfig")]    
    public class CrossPromoConfig : AbstractConfig
    {
        public CrossPromoRandomMode randomMode;
        public int minLevelsCompleted;
        public CrossPromoData[] datas;
        public CrossPromoPlacement[] enabledPlacements;

        /// <summary>
        /// Linear scan, so a placement missing from enabledPlacements counts as off.
        /// </summary>
        public bool IsPlacementEnabled(CrossPromoPlacement placement) =>
            enabledPlacements.Any(p => p == placement);
    }

    [Serializable]
    public class CrossPromoData
    {
        public string gameName;
        public string url;
        public float weight;
        [Tooltip("1024x1024")]
        public CrossPromoPlacementData interstitial;
        [Tooltip("1024x250")]
        public CrossPromoPlacementData banner;

        public Sprite GetSprite(CrossPromoPlacement placement) =>
            GetSprite(placement.GetCrossPromoType());

        /// <summary>
        /// Only Banner and Interstitial have images, so any other type yields null.
        /// </summary>
        public Sprite GetSprite(CrossPromoType type)
        {
            switch (type)
            {
                case CrossPromoType.Banner:
                    return banner.image;
                case CrossPromoType.Interstitial:
                    return interstitial.image;
                default:
                    return null;
            }
        }

        public string GetImageUrl(CrossPromoPlacement placement) =>
            GetImageUrl(placement.GetCrossPromoType());
        
        public string GetImageUrl(CrossPromoType type)
        {
            switch (type)
            {
                case CrossPromoType.Banner:
                    return banner.imageUrl;
                case CrossPromoType.Interstitial:
                    return interstitial.imageUrl;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Needs both sprites, whichever placement is asking.
        /// </summary>
        public bool IsReady =>
            interstitial.image != null && banner.image != null;
    }

    [Serializable]
    public class CrossPromoPlacementData
    {
        public string imageUrl;
        /// <summary>
        /// Not serialized, so it is never stored in the asset and starts null on each run.
        /// </summary>
        [NonSerialized] public Sprite image;
    }
}
