// Small working replacement for StrangeIoC (commands bound to signals): written from its callers in this project.
using System;
using System.Collections.Generic;
using strange.extensions.injector.impl;
using strange.extensions.signal.impl;

namespace strange.extensions.command.api
{
    public interface ICommandBinding
    {
        ICommandBinding To<T>();
    }

    public interface ICommandBinder
    {
        ICommandBinding Bind<T>();
        ICommandBinding GetBinding<T>();
    }
}

namespace strange.extensions.command.impl
{
    using strange.extensions.command.api;

    public class Command
    {
        // Retained commands are held here until released.
        private static readonly HashSet<Command> retained = new HashSet<Command>();

        public virtual void Execute()
        {
        }

        public void Retain()
        {
            retained.Add(this);
        }

        public void Release()
        {
            retained.Remove(this);
        }
    }

    public class CommandBinding : ICommandBinding
    {
        internal readonly List<Type> commands = new List<Type>();

        public ICommandBinding To<T>()
        {
            commands.Add(typeof(T));
            return this;
        }
    }

    public class SignalCommandBinder : ICommandBinder
    {
        private readonly InjectionBinder injectionBinder;
        private readonly Dictionary<BaseSignal, CommandBinding> bindings = new Dictionary<BaseSignal, CommandBinding>();

        public SignalCommandBinder(InjectionBinder injectionBinder)
        {
            this.injectionBinder = injectionBinder;
        }

        // Binding a signal not yet known to the injection binder binds it there as a singleton.
        // Binding again replaces the signal's commands.
        public ICommandBinding Bind<T>()
        {
            if (!injectionBinder.IsBound(typeof(T)))
            {
                injectionBinder.Bind<T>().ToSingleton();
            }
            BaseSignal signal = (BaseSignal)injectionBinder.GetInstance(typeof(T));
            CommandBinding binding;
            if (bindings.TryGetValue(signal, out binding))
            {
                binding.commands.Clear();
                return binding;
            }
            binding = new CommandBinding();
            bindings[signal] = binding;
            Type[] types = signal.GetTypes();
            signal.AddBaseListener(args => Run(binding, types, args));
            return binding;
        }

        public ICommandBinding GetBinding<T>()
        {
            CommandBinding binding;
            bindings.TryGetValue((BaseSignal)injectionBinder.GetInstance(typeof(T)), out binding);
            return binding;
        }

        private void Run(CommandBinding binding, Type[] types, object[] args)
        {
            List<KeyValuePair<Type, object>> payload = new List<KeyValuePair<Type, object>>();
            for (int i = 0; i < types.Length; i++)
            {
                payload.Add(new KeyValuePair<Type, object>(types[i], args[i]));
            }
            foreach (Type type in binding.commands.ToArray())
            {
                Command command = (Command)Activator.CreateInstance(type);
                injectionBinder.Inject(command, payload);
                command.Execute();
            }
        }
    }
}
