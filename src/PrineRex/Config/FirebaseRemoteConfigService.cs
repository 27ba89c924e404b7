/*
 * Remote config through Firebase. A coroutine fetches repeatedly, every 10 seconds in debug builds
 * and every 300 otherwise, activates the fetched values, and raises OnChanged when activation
 * succeeds. TryApplyRemote overwrites a remote-flagged config from the JSON string stored under
 * its ConfigID.
 */
using System;
using System.Collections;
using Firebase.RemoteConfig;
using JetBrains.Annotations;
using PrineRex.Utils.Behaviours;
using PrineRex.Utils.Extensions;
using UnityEngine;
using UnityEngine.Events;


namespace PrineRex.Config
{
    [UsedImplicitly]
    public class FirebaseRemoteConfigService : IRemoteConfigService
    {
        public UnityAction OnChanged { get; set; }


        public void Init()
        {
            if(Debug.isDebugBuild)
            {
                FirebaseRemoteConfig.Settings = new ConfigSettings { IsDeveloperMode = true };
            }

            CoroutineManager.StartCoroutine(FetchCor());
        }


        public void TryApplyRemote(AbstractConfig config)
        {
            if(config == null || !config.IsRemote)
            {
                return;
            }

            ConfigValue remoteValue = FirebaseRemoteConfig.GetValue(config.ConfigID);
            // A key with no remote or in-app default comes back as StaticValue and is skipped, so
            // the asset keeps its serialized values.
            if(remoteValue.Source != ValueSource.StaticValue)
            {
                try
                {
                    config.ApplyJson(remoteValue.StringValue);
                }
                catch(ArgumentException e)
                {
                    Debug.LogWarning(e.Message);
                }
            }
        }


        private IEnumerator FetchCor()
        {
            while(true)
            {
                // The cache expiration passed to FetchAsync equals fetchDelay, so cached values
                // are reused for that long.
                System.Threading.Tasks.Task fetch = FirebaseRemoteConfig.FetchAsync(TimeSpan.FromSeconds(fetchDelay));
                // Handled here on the main thread, as the listeners start coroutines and write prefs.
                do
                {
                    yield return null;
                }
                while(!fetch.IsCompleted);
                OnFetched(fetch);
                yield return new WaitForSeconds(fetchDelay);
            }
        }


        private void OnFetched(System.Threading.Tasks.Task task)
        {
            Debug.Log("[Config] Remote configs fetched.");

            // ActivateFetched returns true only when newly fetched values were activated, so
            // OnChanged fires only then.
            if(FirebaseRemoteConfig.ActivateFetched())
            {
                OnChanged.Dispatch();
            }
        }


        private float fetchDelay
        {
            get { return Debug.isDebugBuild ? 10f : 300f; }
        }
    }
}
