// Small working replacement for StrangeIoC (injection binder): written from its callers in this project.
using System;
using System.Collections.Generic;
using System.Reflection;
using strange.framework.api;

namespace strange.extensions.injector.api
{
    public interface IInjectionBinding
    {
        IInjectionBinding To<T>();
        IInjectionBinding ToSingleton();
        IInjectionBinding ToValue(object value);
    }

    public interface IInjectionBinder
    {
        IInjectionBinding Bind<T>();
        IInjectionBinding Bind(Type type);
        T GetInstance<T>();
        object Inject(object target);
    }
}

namespace strange.extensions.injector.impl
{
    using strange.extensions.injector.api;

    public class InjectionBinding : IInjectionBinding
    {
        internal Type concrete;
        internal bool singleton;
        internal bool hasValue;
        internal bool valueInjected;
        internal object value;

        internal InjectionBinding(Type type)
        {
            concrete = type;
        }

        public IInjectionBinding To<T>()
        {
            concrete = typeof(T);
            return this;
        }

        public IInjectionBinding ToSingleton()
        {
            singleton = true;
            return this;
        }

        public IInjectionBinding ToValue(object value)
        {
            this.value = value;
            hasValue = true;
            valueInjected = false;
            return this;
        }
    }

    public class InjectionBinder : IInjectionBinder
    {
        private class TypeInfo
        {
            public readonly List<MemberInfo> members = new List<MemberInfo>();
            public readonly List<MethodInfo> postConstructs = new List<MethodInfo>();
        }

        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<Type, TypeInfo> infos = new Dictionary<Type, TypeInfo>();
        private readonly Dictionary<Type, InjectionBinding> bindings = new Dictionary<Type, InjectionBinding>();

        public IInjectionBinding Bind<T>()
        {
            return Bind(typeof(T));
        }

        public IInjectionBinding Bind(Type type)
        {
            InjectionBinding binding = new InjectionBinding(type);
            bindings[type] = binding;
            return binding;
        }

        internal bool IsBound(Type type)
        {
            return bindings.ContainsKey(type);
        }

        public T GetInstance<T>()
        {
            return (T)GetInstance(typeof(T));
        }

        public object GetInstance(Type type)
        {
            InjectionBinding binding;
            if (!bindings.TryGetValue(type, out binding))
            {
                throw new BinderException("No binding for " + type.FullName);
            }
            if (binding.hasValue)
            {
                if (!binding.valueInjected && binding.value != null)
                {
                    binding.valueInjected = true;
                    Inject(binding.value);
                }
                return binding.value;
            }
            if (binding.concrete.IsAbstract || binding.concrete.IsInterface)
            {
                throw new BinderException("No concrete type bound to " + type.FullName);
            }
            object instance = Activator.CreateInstance(binding.concrete);
            if (binding.singleton)
            {
                // Stored before injection so that dependencies that need it back get this instance.
                binding.value = instance;
                binding.hasValue = true;
                binding.valueInjected = true;
            }
            return Inject(instance);
        }

        public object Inject(object target)
        {
            return Inject(target, null);
        }

        // Values in extras are injected into members of exactly their key type, before the binder is asked.
        internal object Inject(object target, List<KeyValuePair<Type, object>> extras)
        {
            TypeInfo info = GetInfo(target.GetType());
            foreach (MemberInfo member in info.members)
            {
                FieldInfo field = member as FieldInfo;
                Type type = field != null ? field.FieldType : ((PropertyInfo)member).PropertyType;
                object value = null;
                bool found = false;
                if (extras != null)
                {
                    foreach (KeyValuePair<Type, object> extra in extras)
                    {
                        if (extra.Key == type)
                        {
                            value = extra.Value;
                            found = true;
                            break;
                        }
                    }
                }
                if (!found)
                {
                    value = GetInstance(type);
                }
                if (field != null)
                {
                    field.SetValue(target, value);
                }
                else
                {
                    ((PropertyInfo)member).SetValue(target, value);
                }
            }
            foreach (MethodInfo method in info.postConstructs)
            {
                method.Invoke(target, null);
            }
            return target;
        }

        private static TypeInfo GetInfo(Type type)
        {
            TypeInfo info;
            if (infos.TryGetValue(type, out info))
            {
                return info;
            }
            info = new TypeInfo();
            HashSet<RuntimeMethodHandle> seen = new HashSet<RuntimeMethodHandle>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(Flags))
                {
                    if (field.IsDefined(typeof(InjectAttribute), false))
                    {
                        info.members.Add(field);
                    }
                }
                foreach (PropertyInfo property in t.GetProperties(Flags))
                {
                    if (property.IsDefined(typeof(InjectAttribute), false))
                    {
                        info.members.Add(property);
                    }
                }
                foreach (MethodInfo method in t.GetMethods(Flags))
                {
                    // The most derived override runs once; the attribute may sit on the base declaration.
                    if (Attribute.IsDefined(method, typeof(PostConstructAttribute), true) && seen.Add(method.GetBaseDefinition().MethodHandle) && !method.IsAbstract)
                    {
                        info.postConstructs.Add(method);
                    }
                }
            }
            info.postConstructs.Reverse();
            infos[type] = info;
            return info;
        }
    }
}
