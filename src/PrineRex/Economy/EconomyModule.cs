/*
 * Binds EconomyModel as a singleton; its [PostConstruct] Init runs when the injector builds that
 * instance.
 */
using PrineRex.Config;
using PrineRex.NoAds;
using PrineRex.PlayerPrefs;
using PrineRex.Strange;
using PrineRex.Utils.Extensions;
using UnityEngine;

namespace PrineRex.Economy
{
    public class EconomyModule : ContextModule
    {
        public override void MapBindings()
        {
            injectionBinder.Bind<EconomyModel>().ToSingleton();
        }
    }
}
