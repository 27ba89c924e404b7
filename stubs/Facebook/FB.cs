// Stand-in for the Facebook SDK for Unity: initialises at once and answers a deferred app link request on the next
// frame, as a network answer comes, with the host's link, none by default.
using System.Collections;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult { }

    public interface IAppLinkResult : IResult
    {
        string TargetUrl { get; }
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(InitDelegate onInitComplete)
        {
            IsInitialized = true;
            Debug.Log("[FB] initialized");
            onInitComplete?.Invoke();
        }

        public static void ActivateApp()
        {
            Debug.Log("[FB] app activated");
        }

        public static class Mobile
        {
            // The deferred app link the install came through; null when there is none.
            public static string DeferredAppLinkUrl;

            public static void FetchDeferredAppLinkData(FacebookDelegate<IAppLinkResult> callback)
            {
                var request = new GameObject("FB.AppLinkRequest").AddComponent<AppLinkRequest>();
                Object.DontDestroyOnLoad(request.gameObject);
                request.StartCoroutine(request.Answer(callback, DeferredAppLinkUrl));
            }
        }

        private class AppLinkRequest : MonoBehaviour
        {
            internal IEnumerator Answer(FacebookDelegate<IAppLinkResult> callback, string url)
            {
                yield return null;
                callback(new AppLinkResult(url));
                Destroy(gameObject);
            }
        }

        private class AppLinkResult : IAppLinkResult
        {
            public AppLinkResult(string url)
            {
                TargetUrl = url;
            }

            public string TargetUrl { get; }
        }
    }
}
