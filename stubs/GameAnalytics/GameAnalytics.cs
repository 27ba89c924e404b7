// Stand-in for the GameAnalytics SDK: its components do nothing, and Initialize prints that it started.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public class GameAnalytics : MonoBehaviour
    {
        public static void Initialize()
        {
            Debug.Log("[GameAnalytics] started");
        }
    }
}

namespace GameAnalyticsSDK.Events
{
    public class GA_SpecialEvents : MonoBehaviour { }
}
