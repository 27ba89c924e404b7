/*
 * Base for config assets. Each asset has an ID, used as its remote key, plus flags for placeholder
 * and remote use. ApplyJson overwrites the asset's fields from JSON and notifies OnChanged
 * listeners.
 */
using PrineRex.Utils.Extensions;
using UnityEngine;
using UnityEngine.Events;


namespace PrineRex.Config
{
    public abstract class AbstractConfig : ScriptableObject
    {
        [SerializeField] private bool isPlaceholder;
        [SerializeField] private bool isRemote;

        [SerializeField]
        [ConfigID]
        protected string configID;


        private void OnEnable()
        {
            // An empty ID becomes the concrete class name, so an AudioClipsConfig asset answers to
            // AudioClipsConfig unless the ID is set otherwise.
            if(string.IsNullOrEmpty(configID))
            {
                configID = GetType().Name;
            }
        }


        public event UnityAction<AbstractConfig> OnChanged;


        public bool IsPlaceholder
        {
            get { return isPlaceholder; }
        }

        public bool IsRemote
        {
            get { return isRemote; }
        }

        public string ConfigID
        {
            get { return configID; }
        }


        public void ApplyJson(string json)
        {
            if(string.IsNullOrEmpty(json))
            {
                return;
            }

            // Only fields present in the JSON are replaced. Malformed JSON throws
            // ArgumentException before listeners are told.
            JsonUtility.FromJsonOverwrite(json, this);
        	OnChanged.Dispatch(this);
        }
    }
}
