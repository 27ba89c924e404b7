/*
 * Two strategies for choosing a promoted game. Both draw from a weighted pool of games that are
 * ready, unclicked and have both sprites. SameForAll keeps one pick and reuses it until that game
 * is clicked, so every placement shows the same game. RandomPerPlacement draws afresh on each
 * call.
 */
using JetBrains.Annotations;
using PrineRex.Utils.Math;

namespace PrineRex.CrossPromo
{
    public static class CrossPromoRandomizer
    {
        public abstract class BaseCrossPromoRandomizer : ICrossPromoRandomizer
        {
            protected readonly CrossPromoConfig config;
            protected readonly CrossPromoSave save;
            
            protected BaseCrossPromoRandomizer(CrossPromoConfig config, CrossPromoSave save)
            {
                this.config = config;
                this.save = save;
            }

            public abstract CrossPromoData GetData();
            
            protected CrossPromoData GetRandomData()
            {
                // The pool is rebuilt on every call, so clicks and newly loaded sprites are
                // reflected immediately.
                var randomizer = new ModularRandomizer<CrossPromoData>();
                foreach (var data in config.datas)
                {
                    if(data.IsReady && !save.IsClicked(data.gameName) && data.interstitial.image != null && data.banner.image != null)
                    {
                        randomizer.Add(data, 1, data.weight);
                    }
                }
                randomizer.Initialize();
                if (!randomizer.CanRandomize())
                {
                    // Returns null when no game qualifies, for example when every game is clicked
                    // or no sprites have loaded yet.
                    return null;
                }
                return randomizer.GetRandom();
            }
        }

        public class SameForAll : BaseCrossPromoRandomizer
        {
            private CrossPromoData currentData;

            public SameForAll(CrossPromoConfig config, CrossPromoSave save) : base(config, save)
            { }

            public override CrossPromoData GetData()
            {
                // A null cached pick is retried on the next call, so a game whose images load
                // later can still be chosen.
                if (currentData == null || save.IsClicked(currentData.gameName))
                {
                    currentData = GetRandomData();
                }
                return currentData;
            }
        }

        public class RandomPerPlacement : BaseCrossPromoRandomizer
        {
            public RandomPerPlacement(CrossPromoConfig config, CrossPromoSave save) : base(config, save)
            { }

            public override CrossPromoData GetData() => GetRandomData();
        }
    }
}
