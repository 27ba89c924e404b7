/*
 * Remote config service that fetches nothing and never raises OnChanged, so configs keep their
 * asset values.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;


namespace PrineRex.Config
{
    [UsedImplicitly]
    public class NullRemoteConfigService : IRemoteConfigService
    {
        public UnityAction OnChanged { get; set; }


        public void Init()
        {

        }


        public void TryApplyRemote(AbstractConfig config)
        {
        }
    }
}
