/*
 * Binds one shared LocalizationModel, so the table is loaded at most once per context.
 */
using PrineRex.Strange;

namespace PrineRex.Localization
{
    public class LocalizationModule : ContextModule
    {
        public override void MapBindings()
        {
            injectionBinder.Bind<LocalizationModel>().ToSingleton();
        }
    }
}
