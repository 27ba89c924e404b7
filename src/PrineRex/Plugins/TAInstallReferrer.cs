/*
 * Classifies the Android install referrer as organic, googleads or other and hands the result to
 * the static InstallReferrerCallback. Initialize creates one persistent GameObject named after the
 * type. Its coroutine asks a native Java class to report back to that object's
 * OnInstallReferrerCallback.
 */
using UnityEngine;
using UnityEngine.Events;

using System.Collections;

namespace PrineRex.Plugins {
    public class TAInstallReferrer : MonoBehaviour {
        public static UnityAction<string> InstallReferrerCallback;

        private static TAInstallReferrer instance;

        private void Awake() {
            DontDestroyOnLoad(this);
        }

        public static void Initialize() {
            if (instance == null) {
                GameObject obj = new GameObject(typeof(TAInstallReferrer).ToString());
                instance = obj.AddComponent<TAInstallReferrer>();
                // A second call does nothing once the instance exists.
                instance.StartCoroutine(instance.InitializeAndroid());
            }
        }

        public void OnInstallReferrerCallback(string data) {
            string source = "other";
            // Organic is checked first, so a referrer matching both patterns is classed as
            // organic.
            if (data.Contains("utm_source=google-play&utm_medium=organic")) {
                source = "organic";
            }
            else if (data.Contains("conv=") && data.Contains("adsplayload=")) {
                source = "googleads";
            }
            
            // With no subscriber the result is dropped, not stored.
            if (InstallReferrerCallback != null) {
                InstallReferrerCallback(source);
            }
        }

        private IEnumerator InitializeAndroid() {
            yield return null;
            try {
                AndroidJavaClass c = new AndroidJavaClass("com.rendatix.installreferrer.TAInstallReferrer");
                // Passes the GameObject name used in Initialize and this callback method's name.
                c.CallStatic("Start", typeof(TAInstallReferrer).ToString(), "OnInstallReferrerCallback");
            }
            catch (System.Exception e) {
                Debug.LogError("TAInstallReferrer error:" + e.Message);
            }
        }

        private void InitializeIOS() {
        }
    }
}
