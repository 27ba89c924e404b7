using UnityEngine;

namespace PrineRex.Utils.Behaviours
{
    /// <summary>
    /// Singleton base whose lookup only subclasses can see. It caches the first T found in the
    /// scene, logs an error and returns null when none exists, and never creates one.
    /// </summary>
    public class ProtectedSingleton<T> : MonoBehaviour where T : Component
    {
        private static T mInstance;
        
        protected static T instance
        {
            get
            {
                if (mInstance != null) return mInstance;

                mInstance = FindObjectOfType<T>();
                if (mInstance != null) return mInstance;

                Debug.LogError("Instance of " + typeof(T) + " not found!");

                return null;
            }
            // Lets a subclass set or clear the cached instance.
            set { mInstance = value; }
        }
    }
}
