/*
 * Loads every AbstractConfig asset from Resources, applies remote values to those marked remote,
 * and indexes them by concrete type. When the remote service reports a change, it reapplies remote
 * values to all loaded assets, one per frame, and then dispatches ConfigChangedSignal once. Init
 * must run before GetConfig or GetAllConfigs, because the map is built there.
 */
using System.Collections;
using System.Collections.Generic;
using JetBrains.Annotations;
using PrineRex.Strange;
using PrineRex.Utils.Behaviours;
using UnityEngine;


namespace PrineRex.Config
{
    [UsedImplicitly]
    public class ConfigModel
    {
        [Inject]
        private IRemoteConfigService remoteConfigService;

        [Inject]
        private ConfigChangedSignal configChanged;

        private AbstractConfig[] configs;
        private Dictionary<System.Type, AbstractConfig> configMap;


        public void Init()
        {
            // Subscribing before the service's Init means no change it reports later is missed.
            remoteConfigService.OnChanged += OnRemoteChanged;
            remoteConfigService.Init();

            BuildConfigMap(Resources.LoadAll<AbstractConfig>(string.Empty));
            configChanged.Dispatch();
        }


        /// <summary>
        /// Lookup is by exact runtime type, so an asset of a subclass is not returned for its base
        /// type. A missing type logs an error and returns null.
        /// </summary>
        public T GetConfig<T>() where T : AbstractConfig
        {
            System.Type type = typeof(T);

            if(!configMap.ContainsKey(type))
            {
                Debug.LogErrorFormat("Config of type: {0} not found.", type.Name);
                return null;
            }

            return configMap[type] as T;
        }


        public List<AbstractConfig> GetAllConfigs()
        {
            return new List<AbstractConfig>(configMap.Values);
        }


        private void BuildConfigMap(AbstractConfig[] configs)
        {
            this.configs = configs;
            configMap = new Dictionary<System.Type, AbstractConfig>();

            foreach(AbstractConfig config in configs)
            {
                System.Type configType = config.GetType();

                if(config.IsRemote)
                {
                    remoteConfigService.TryApplyRemote(config);
                }

                // Keeps the first non-placeholder asset of each type. Placeholder A then real B
                // leaves B; real B then placeholder A also leaves B; two non-placeholders keep
                // whichever loaded first.
                if(!configMap.ContainsKey(configType) || configMap[configType].IsPlaceholder)
                {
                    configMap[configType] = config;
                }
            }
        }


        private void OnRemoteChanged()
        {
            CoroutineManager.StartCoroutine(TryApplyRemoteCor());
        }


        private IEnumerator TryApplyRemoteCor()
        {
            // Iterates the full loaded array, so assets left out of the map still receive remote
            // values.
            foreach(AbstractConfig config in configs)
            {
                remoteConfigService.TryApplyRemote(config);
                yield return new WaitForEndOfFrame();
            }

            configChanged.Dispatch();
        }
    }
}
