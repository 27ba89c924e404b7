using JetBrains.Annotations;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using UnityEngine;

namespace PrineRex.Windows
{
    /// <summary>
    /// Makes a window from its prefab, Resources/Windows/ and the window's class name, under the
    /// context view so that it registers with the context.
    /// </summary>
    [UsedImplicitly]
    public class WindowFactory
    {
        [Inject]
        private IInjectionBinder injectionBinder;

        [Inject]
        private WindowModel windowModel;

        public T CreateWindow<T>() where T : Window
        {
            GameObject prefab = Resources.Load<GameObject>("Windows/" + typeof(T).Name);
            Transform parent = Object.FindObjectOfType<ContextView>().transform;
            T window = Object.Instantiate(prefab, parent).GetComponent<T>();
            window.windowModel = windowModel;
            return window;
        }

        public T CreateWindow<T, TC>() where T : Window where TC : IWindowConstructor<T>, new()
        {
            return CreateWindow<T, TC>(new TC());
        }

        public T CreateWindow<T, TC>(TC constructor) where T : Window where TC : IWindowConstructor<T>
        {
            T window = CreateWindow<T>();
            injectionBinder.Inject(constructor);
            constructor.Construct(window);
            return window;
        }
    }
}
