using System.Collections.Generic;
using UnityEngine;

namespace PrineRex.Strange
{
    /// <summary>
    /// Pools copies of its prefab under its own transform; without a prefab it makes a bare object
    /// holding the component.
    /// </summary>
    public class TapFactory<T> : MonoBehaviour where T : Component
    {
        [SerializeField]
        private T prefab;

        private readonly Stack<T> pool = new Stack<T>();

        public T GetInstance()
        {
            if (pool.Count > 0)
            {
                T pooled = pool.Pop();
                pooled.gameObject.SetActive(true);
                return pooled;
            }
            if (prefab == null)
            {
                GameObject go = new GameObject(typeof(T).Name);
                go.transform.SetParent(transform);
                return go.AddComponent<T>();
            }
            return Instantiate(prefab, transform);
        }

        public virtual void ReleaseInstance(T instance)
        {
            instance.gameObject.SetActive(false);
            instance.transform.SetParent(transform);
            pool.Push(instance);
        }
    }
}
