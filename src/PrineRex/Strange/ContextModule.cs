/*
 * Base for feature modules: it receives the injection, mediation and command binders and registers
 * bindings in MapBindings, with Initialize as an empty hook.
 */
using JetBrains.Annotations;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;
using strange.framework.api;

namespace PrineRex.Strange
{
    [UsedImplicitly]
    public abstract class ContextModule : IContextModule
    {
        [Inject]
        protected IInjectionBinder injectionBinder;

        [Inject]
        protected IMediationBinder mediationBinder;

        [Inject]
        protected ICommandBinder commandBinder;

        protected T GetInstance<T>()
        {
            return injectionBinder.GetInstance<T>();
        }

        public virtual void MapBindings()
        {
        }

        public virtual void Initialize()
        {
        }

        /// <summary>
        /// Appends U to an existing binding for T instead of rebinding, so several modules can
        /// attach commands to one signal.
        /// </summary>
        protected void BindSignalToCommand<T, U>()
        {
            var binding = commandBinder.GetBinding<T>();
            if (binding != null)
            {
                binding.To<U>();
            }
            else
            {
                commandBinder.Bind<T>().To<U>();
            }
        }
    }
}
