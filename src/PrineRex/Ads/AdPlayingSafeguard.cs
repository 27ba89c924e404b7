/*
 * Gates ads around the one on screen: while an ad is showing, another is allowed only 300
 * real-time seconds after AdShown; otherwise only 10 seconds after AdComplete.
 */
using UnityEngine;

namespace PrineRex.Ads {
    public class AdPlayingSafeguard {
        private float adShowTime;
        private float adCompleteTime;
        private bool isShowing;

        public void AdShown() {
            adShowTime = Time.realtimeSinceStartup;
            isShowing = true;
        }

        public void AdComplete() {
            adCompleteTime = Time.realtimeSinceStartup;
            isShowing = false;
        }

        public bool CanShowAd {
            get {
                if (isShowing) {
                    // The 300-second limit keeps a missing AdComplete call from blocking ads for
                    // good.
                    return (Time.realtimeSinceStartup - adShowTime >= 300);
                }

                return (Time.realtimeSinceStartup - adCompleteTime >= 10);
            }
        }
    }
}
