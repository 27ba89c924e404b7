/*
 * Passes the config's normal and accent colors to the TabToggle on the same object as its inactive
 * and active colors.
 */
using PrineRex.Tab;
using UnityEngine;

namespace PrineRex.UI
{
    [RequireComponent(typeof(TabToggle))]
    public class TabToggleColor : UIColor
    {
        public override void Apply()
        {
            GetComponent<TabToggle>().SetColors(Colors.normalColor, Colors.accentColor);
        }
    }
}
