// Small working replacement for StrangeIoC (injection attributes and binder errors): written from its callers in this project.
using System;

[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
public class InjectAttribute : Attribute
{
}

[AttributeUsage(AttributeTargets.Method, Inherited = true)]
public class PostConstructAttribute : Attribute
{
}

namespace strange.framework.api
{
    public class BinderException : Exception
    {
        public BinderException(string message) : base(message)
        {
        }
    }
}
