// Small working replacement for StrangeIoC (context and context view): written from its callers in this project.
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace strange.extensions.context.impl
{
    public class MVCSContext
    {
        // The context that views without a context view above them register with.
        public static MVCSContext firstContext;

        public MonoBehaviour contextView;
        public IInjectionBinder injectionBinder;
        public ICommandBinder commandBinder;
        public IMediationBinder mediationBinder;

        public MVCSContext(MonoBehaviour view)
        {
            contextView = view;
            if (firstContext == null || firstContext.contextView == null)
            {
                firstContext = this;
            }
            InjectionBinder injector = new InjectionBinder();
            injectionBinder = injector;
            commandBinder = new SignalCommandBinder(injector);
            mediationBinder = new MediationBinder(injector);
            injectionBinder.Bind<IInjectionBinder>().ToValue(injectionBinder);
            injectionBinder.Bind<ICommandBinder>().ToValue(commandBinder);
            injectionBinder.Bind<IMediationBinder>().ToValue(mediationBinder);
        }

        public MVCSContext Start()
        {
            mapBindings();
            postBindings();
            Launch();
            return this;
        }

        protected virtual void mapBindings()
        {
        }

        protected virtual void postBindings()
        {
        }

        public virtual void Launch()
        {
        }
    }

    public class ContextView : MonoBehaviour
    {
        public MVCSContext context;

        protected virtual void OnDestroy()
        {
            if (context != null && MVCSContext.firstContext == context)
            {
                MVCSContext.firstContext = null;
            }
        }
    }
}
