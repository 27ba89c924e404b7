/*
 * Base Strange context assembled from modules. In mapBindings the subclass adds its modules, each
 * is injected as it is created, each maps its bindings, and then the subclass's own MapBindings
 * runs. postBindings initializes every module and then runs PostBindings. Launch creates the
 * initializer, injects it and runs it.
 */
using System.Collections.Generic;
using strange.extensions.context.impl;
using UnityEngine;

namespace PrineRex.Strange
{
    /// <summary>
    /// Every module maps its bindings, in the order added, before any module initializes; the
    /// initializer runs last.
    /// </summary>
    public abstract class TapContext<TInitializer> : MVCSContext where TInitializer : IContextInitializer, new()
    {
        private readonly List<IContextModule> modules = new List<IContextModule>();

        protected TapContext(MonoBehaviour view) : base(view)
        {
        }

        protected abstract void AddModules();

        protected virtual void MapBindings()
        {
        }

        protected virtual void PostBindings()
        {
        }

        protected void Add<TModule>() where TModule : IContextModule, new()
        {
            TModule module = new TModule();
            // Injection happens here, before any module has mapped its bindings. A module's Inject
            // fields can therefore use only bindings that already exist.
            injectionBinder.Inject(module);
            modules.Add(module);
        }

        protected override void mapBindings()
        {
            AddModules();
            foreach (IContextModule module in modules)
            {
                module.MapBindings();
            }
            MapBindings();
        }

        protected override void postBindings()
        {
            foreach (IContextModule module in modules)
            {
                module.Initialize();
            }
            PostBindings();
        }

        public override void Launch()
        {
            TInitializer initializer = new TInitializer();
            injectionBinder.Inject(initializer);
            initializer.InitializeContext();
        }
    }
}
