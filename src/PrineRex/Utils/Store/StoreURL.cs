namespace PrineRex.Utils.Store
{
    public static class StoreURL
    {
        /// <summary>
        /// The Google Play page of the app with that bundle id.
        /// </summary>
        public static string GetStoreURL(string bundleId)
        {
            return "https://play.google.com/store/apps/details?id=" + bundleId;
        }
    }
}
