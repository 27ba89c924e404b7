/*
 * Opens an async loader window, then waits a fixed 3 seconds in a coroutine and dispatches
 * HideAsyncLoaderSignal. Retain in Execute is paired with Release after that dispatch, so the two
 * calls must stay together.
 */
using System.Collections;
using PrineRex.Utils.Behaviours;
using PrineRex.Windows;
using PrineRex.Strange;
using UnityEngine;


namespace PrineRex.AsyncLoader
{
    public class ShowAsyncLoaderCommand : TapCommand
    {
        [Inject] private WindowFactory windowFactory;
        [Inject] private HideAsyncLoaderSignal hideAsyncLoader;


        public override void Execute()
        {
            AsyncLoaderWindow window = windowFactory.CreateWindow<AsyncLoaderWindow>();
            window.Show();
            CoroutineManager.StartCoroutine(HideAfter(3f));
            Retain();
        }


        private IEnumerator HideAfter(float delay)
        {
            yield return new WaitForSeconds(delay);
            hideAsyncLoader.Dispatch();
            Release();
        }
    }
}
