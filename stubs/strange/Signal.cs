// Small working replacement for StrangeIoC (signals): written from its callers in this project.
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.impl
{
    public abstract class BaseSignal
    {
        private readonly List<Action<object[]>> baseListeners = new List<Action<object[]>>();

        // The declared payload types, in order.
        public abstract Type[] GetTypes();

        /// <summary>
        /// A base listener here gets only the payload array, while StrangeIoC's base listeners also
        /// get the dispatching signal as their first argument.
        /// </summary>
        internal void AddBaseListener(Action<object[]> listener)
        {
            baseListeners.Add(listener);
        }

        protected static void Call<TAction>(List<TAction> listeners, Action<TAction> call)
        {
            foreach (TAction listener in listeners.ToArray())
            {
                call(listener);
            }
        }

        protected static void AddUnique<TAction>(List<TAction> listeners, TAction listener)
        {
            if (!listeners.Contains(listener))
            {
                listeners.Add(listener);
            }
        }

        protected void DispatchToBase(params object[] args)
        {
            Call(baseListeners, l => l(args));
        }
    }

    public class Signal : BaseSignal
    {
        private readonly List<Action> listeners = new List<Action>();

        public override Type[] GetTypes()
        {
            return Type.EmptyTypes;
        }

        public void AddListener(Action listener)
        {
            AddUnique(listeners, listener);
        }

        public void RemoveListener(Action listener)
        {
            listeners.Remove(listener);
        }

        public void Dispatch()
        {
            Call(listeners, l => l());
            DispatchToBase();
        }
    }

    public class Signal<T> : BaseSignal
    {
        private readonly List<Action<T>> listeners = new List<Action<T>>();

        public override Type[] GetTypes()
        {
            return new[] { typeof(T) };
        }

        public void AddListener(Action<T> listener)
        {
            AddUnique(listeners, listener);
        }

        public void RemoveListener(Action<T> listener)
        {
            listeners.Remove(listener);
        }

        public void Dispatch(T a)
        {
            Call(listeners, l => l(a));
            DispatchToBase(a);
        }
    }

    public class Signal<T, U> : BaseSignal
    {
        private readonly List<Action<T, U>> listeners = new List<Action<T, U>>();

        public override Type[] GetTypes()
        {
            return new[] { typeof(T), typeof(U) };
        }

        public void AddListener(Action<T, U> listener)
        {
            AddUnique(listeners, listener);
        }

        public void RemoveListener(Action<T, U> listener)
        {
            listeners.Remove(listener);
        }

        public void Dispatch(T a, U b)
        {
            Call(listeners, l => l(a, b));
            DispatchToBase(a, b);
        }
    }
}
