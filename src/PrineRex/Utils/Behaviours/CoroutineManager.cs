/*
 * Lets code without its own MonoBehaviour start and stop coroutines on the singleton object. A
 * singleton created on demand survives scene loads.
 */
using System.Collections;
using UnityEngine;

namespace PrineRex.Utils.Behaviours
{
    public class CoroutineManager : Singleton<CoroutineManager>
    {
        public static Coroutine StartCoroutine(IEnumerator routine)
        {
            // The cast calls the MonoBehaviour instance method rather than this static one.
            return ((MonoBehaviour)Instance).StartCoroutine(routine);
        }

        public static void StopCoroutine(Coroutine routine)
        {
            ((MonoBehaviour)Instance).StopCoroutine(routine);
        }

        private void OnDestroy()
        {
            // Destroying the object stops every coroutine it hosts.
            StopAllCoroutines();
        }
    }
}
