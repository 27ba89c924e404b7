/*
 * Binds the config model, the change signal, and a remote config service. The service is Firebase
 * when its dependencies check out, and one that does nothing otherwise. Initialize loads the
 * configs and binds each asset to its own type so it can be injected directly.
 */
using PrineRex.Strange;
using PrineRex.Utils.Tools;


namespace PrineRex.Config
{
    public class ConfigModule : ContextModule
    {
        public override void MapBindings()
        {
            injectionBinder.Bind<ConfigModel>().To<ConfigModel>().ToSingleton();

            if(FirebaseDependencies.Check())
            {
                injectionBinder.Bind<IRemoteConfigService>().To<FirebaseRemoteConfigService>().ToSingleton();
            }
            else
            {
                injectionBinder.Bind<IRemoteConfigService>().To<NullRemoteConfigService>().ToSingleton();
            }

            injectionBinder.Bind<ConfigChangedSignal>().ToSingleton();
        }


        public override void Initialize()
        {
            this.GetInstance<ConfigModel>().Init();

            foreach(AbstractConfig config in this.GetInstance<ConfigModel>().GetAllConfigs())
            {
                // Binding by GetType uses the concrete class, which matches the keys of
                // ConfigModel's map.
                injectionBinder.Bind(config.GetType()).ToValue(config);
            }
        }
    }
}
