using System;
using strange.extensions.context.impl;

namespace PrineRex.Strange
{
    /// <summary>
    /// Builds its context on Awake and starts it.
    /// </summary>
    public class TapContextView<TContext> : ContextView where TContext : MVCSContext
    {
        protected virtual void Awake()
        {
            context = (TContext)Activator.CreateInstance(typeof(TContext), new object[] { this });
            context.Start();
        }
    }
}
