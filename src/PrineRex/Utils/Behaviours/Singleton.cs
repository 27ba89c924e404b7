/*
 * Lazily resolves the single T in the scene. When none exists, it creates one on a new persistent
 * GameObject, unless the application has begun quitting.
 */
using UnityEngine;

namespace PrineRex.Utils.Behaviours
{
    public class Singleton<T> : MonoBehaviour where T : Component
    {
        private static T instance;

        /// <summary>
        /// Static per closed type T, so every instance of that type shares it.
        /// </summary>
        private static bool isQuitting = false;

        private void OnApplicationQuit()
        {
            isQuitting = true;
        }

        public static T Instance
        {
            get
            {
                // A destroyed instance compares equal to null here, so the search runs again.
                if (instance != null)
                    return instance;

                // Only active objects are found, so an inactive instance leads to a new one being
                // created.
                T[] all = FindObjectsOfType<T>();

                if (all.Length == 1)
                {
                    instance = all[0];
                    return instance;
                }

                if (all.Length > 1)
                {
                    Debug.LogError("More than 1 instance of singleton class!");
                    // The first match is returned without caching, so each later access searches
                    // and logs again.
                    return all[0];
                }
                
                if (all.Length == 0 && isQuitting)
                {
                    // Don't re-create new instance after quitting
                    // Avoid some MonoBehaviour's member function call during OnDestroy
                    return null;
                }

                if (all.Length == 0)
                {
                    GameObject go = new GameObject(typeof(T).ToString());

                    instance = go.AddComponent<T>();
                    
                    // The created object carries DontDestroyOnLoad so it survives scene changes.
                    go.AddComponent<DontDestroyOnLoad>();
                    
                    return instance;
                }
                
                return null;
            }
        }
    }
}
