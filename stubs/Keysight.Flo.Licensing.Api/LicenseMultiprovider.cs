// Stand-in for the outside licence service Keysight.Flo.Licensing.Api (not in this repository).
// It offers no feature and refuses every checkout, so License.cs always finds no licence (100).
// Nothing in it can be set to make a check pass.
using System;
using System.Collections.Generic;

namespace Keysight.Flo.Licensing.Api
{
    public enum CheckoutsSharing
    {
        Allowed
    }

    public class LicenseConfig
    {
        public string Feature { get; set; }
        public string Version { get; set; }
        public DateTime ExpirationDate { get; set; }
    }

    public class LicenseConnectionEventArgs : EventArgs
    {
    }

    public class LicenseCheckoutException : Exception
    {
        public LicenseCheckoutException(string message) : base(message) { }
    }

    public class LicenseProviderException : Exception
    {
        public LicenseProviderException(string message) : base(message) { }
    }

    public static class LicenseMultiprovider
    {
        // No licence server is reached, so the connection events are never raised.
        public static event EventHandler<LicenseConnectionEventArgs> ServerConnectionLost { add { } remove { } }
        public static event EventHandler<LicenseConnectionEventArgs> ServerConnectionRestored { add { } remove { } }

        public static void Init(string feature)
        {
        }

        public static IEnumerable<LicenseConfig> GetAvailableFeatureList()
        {
            return new LicenseConfig[0];
        }

        public static bool TryCheckOut(string feature, string version, int count, CheckoutsSharing sharing, out LicenseConfig config)
        {
            config = null;
            return false;
        }

        public static void CheckOut(string feature, string version, int count, CheckoutsSharing sharing)
        {
            throw new LicenseCheckoutException("No licence is available for " + feature + ".");
        }

        public static void CheckIn(string feature)
        {
        }

        public static void Finish()
        {
        }
    }
}
