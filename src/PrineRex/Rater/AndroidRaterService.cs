/*
 * Rating flow for Android. ShowRater opens RaterWindow, and RateClicked opens the store page built
 * from the configured Google Play bundle id and then hides that window.
 */
using JetBrains.Annotations;
using PrineRex.Strange;
using PrineRex.Utils.Store;
using PrineRex.Windows;
using UnityEngine;

namespace PrineRex.Rater
{
    [UsedImplicitly]
    public class AndroidRaterService : IRaterService
    {
        [Inject] private WindowFactory windowFactory;
        [Inject] private WindowModel windowModel;
        [Inject] private RaterConfig raterConfig;

        public void ShowRater()
        {
            windowFactory.CreateWindow<RaterWindow>().Show();
        }

        public void RateClicked()
        {
            Application.OpenURL(StoreURL.GetStoreURL(raterConfig.googlePlayBundleID));
            windowModel.Hide<RaterWindow>();
        }
    }
}
