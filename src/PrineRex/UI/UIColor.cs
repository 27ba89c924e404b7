/*
 * Base for components that apply colors from UIColorConfig. Apply is marked PostConstruct, so it
 * runs after injection.
 */
using PrineRex.Strange;
using UnityEngine;

namespace PrineRex.UI
{
    public abstract class UIColor : TapView
    {
        private UIColorConfig colors;

        protected UIColorConfig Colors
        {
            get
            {
                if (colors == null)
                {
                    // The first config found through Resources.LoadAll is cached. Indexing throws
                    // if none exists.
                    colors = Resources.LoadAll<UIColorConfig>(string.Empty)[0];
                }
                return colors;
            }
        }

        [PostConstruct]
        public abstract void Apply();
    }
}
