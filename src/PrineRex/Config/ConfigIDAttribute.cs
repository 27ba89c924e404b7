/*
 * Marker attribute on AbstractConfig.configID, available to a property drawer.
 */
using UnityEngine;


namespace PrineRex.Config
{
    public class ConfigIDAttribute : PropertyAttribute
    {
    }
}
