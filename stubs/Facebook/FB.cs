// Stand-in for the Facebook SDK for Unity: initialises at once and answers a deferred app link request with the host's link, none by default.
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
                callback(new AppLinkResult(DeferredAppLinkUrl));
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
