// Stand-in for Unity IAP's receipt check and its generated key classes: no key is held, so every receipt is refused.
using System;

namespace UnityEngine.Purchasing.Security
{
    public class IAPSecurityException : Exception
    {
        public IAPSecurityException(string message) : base(message) { }
    }

    public static class GooglePlayTangle
    {
        public static byte[] Data()
        {
            return Array.Empty<byte>();
        }
    }

    public static class AppleTangle
    {
        public static byte[] Data()
        {
            return Array.Empty<byte>();
        }
    }

    public class CrossPlatformValidator
    {
        private readonly string appBundleId;

        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
        {
            this.appBundleId = appBundleId;
        }

        public void Validate(string unityIAPReceipt)
        {
            throw new IAPSecurityException("No store key to verify the receipt of " + appBundleId);
        }
    }
}
