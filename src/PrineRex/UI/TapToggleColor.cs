/*
 * Gives the TapToggle on the same object the config's accent color for its active state.
 */
using PrineRex.Strange;
using UnityEngine;

namespace PrineRex.UI
{
    [RequireComponent(typeof(TapToggle))]
    public class TapToggleColor : UIColor
    {
        public override void Apply()
        {
            GetComponent<TapToggle>().SetActiveColor(Colors.accentColor);
        }
    }
}
