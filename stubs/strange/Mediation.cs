// Small working replacement for StrangeIoC (views and their mediators): written from its callers in this project.
using System;
using System.Collections.Generic;
using strange.extensions.context.impl;
using strange.extensions.injector.impl;
using UnityEngine;

namespace strange.extensions.mediation.api
{
    public interface IMediationBinding
    {
        IMediationBinding ToMediator<T>();
        IMediationBinding To<T>();
    }

    public interface IMediationBinder
    {
        IMediationBinding BindView<T>();
        IMediationBinding Bind<T>();
    }
}

namespace strange.extensions.mediation.impl
{
    using strange.extensions.mediation.api;

    public class Mediator : MonoBehaviour
    {
        public virtual void OnRegister()
        {
        }

        public virtual void OnRemove()
        {
        }
    }

    // Registers itself at Awake with the context of a context view above it; at Start (the last try, as in StrangeIoC)
    // with that one or else the first context. A view woken outside the context view so waits until it is placed.
    public class View : MonoBehaviour
    {
        internal bool registered;
        internal List<Mediator> mediators;

        protected virtual void Awake()
        {
            Register(false);
        }

        protected virtual void Start()
        {
            Register(true);
        }

        protected virtual void OnDestroy()
        {
            if (mediators != null)
            {
                foreach (Mediator mediator in mediators.ToArray())
                {
                    mediator.OnRemove();
                }
                mediators = null;
            }
        }

        private void Register(bool finalTry)
        {
            if (registered)
            {
                return;
            }
            ContextView contextView = GetComponentInParent<ContextView>();
            MVCSContext context = contextView != null && contextView.context != null ? contextView.context : finalTry ? MVCSContext.firstContext : null;
            if (context != null)
            {
                registered = true;
                ((MediationBinder)context.mediationBinder).Register(this);
            }
        }
    }

    public class MediationBinding : IMediationBinding
    {
        internal readonly List<Type> mediators = new List<Type>();

        public IMediationBinding ToMediator<T>()
        {
            mediators.Add(typeof(T));
            return this;
        }

        public IMediationBinding To<T>()
        {
            return ToMediator<T>();
        }
    }

    public class MediationBinder : IMediationBinder
    {
        private readonly InjectionBinder injectionBinder;
        private readonly Dictionary<Type, MediationBinding> bindings = new Dictionary<Type, MediationBinding>();

        public MediationBinder(InjectionBinder injectionBinder)
        {
            this.injectionBinder = injectionBinder;
        }

        // Binding a view again adds to its mediators.
        public IMediationBinding BindView<T>()
        {
            MediationBinding binding;
            if (!bindings.TryGetValue(typeof(T), out binding))
            {
                binding = new MediationBinding();
                bindings[typeof(T)] = binding;
            }
            return binding;
        }

        public IMediationBinding Bind<T>()
        {
            return BindView<T>();
        }

        internal void Register(View view)
        {
            injectionBinder.Inject(view);
            MediationBinding binding;
            if (!bindings.TryGetValue(view.GetType(), out binding))
            {
                return;
            }
            // The view is offered under its own type and each base type up to View.
            List<KeyValuePair<Type, object>> extras = new List<KeyValuePair<Type, object>>();
            for (Type type = view.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                extras.Add(new KeyValuePair<Type, object>(type, view));
            }
            view.mediators = new List<Mediator>();
            foreach (Type type in binding.mediators)
            {
                Mediator mediator = (Mediator)view.gameObject.AddComponent(type);
                injectionBinder.Inject(mediator, extras);
                view.mediators.Add(mediator);
                mediator.OnRegister();
            }
        }
    }
}
