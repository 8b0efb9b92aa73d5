using System;
using System.Globalization;

namespace Keysight.BG1000A
{
    /// <summary>
    /// Provides various utility to access information about the product.
    /// </summary>
    public class ProductUtility
    {
        /// <summary>
        /// Eagerly created single instance; the private constructor keeps it the only one, though
        /// every public member shown is static.
        /// </summary>
        private static readonly ProductUtility instance = new ProductUtility();
        internal static ProductUtility Instance
        {
            get { return instance; }
        }

        private ProductUtility()
        { }

        /// <summary>
        /// Gets the software version. 
        /// </summary>
        /// <returns>Version string, for example "2022.626.1.01". </returns>
        public static string GetSoftwareVersion()
        {
            return License.SwVersion;
        }

        /// <summary>
        /// Gets the software version release date. 
        /// </summary>
        /// <returns>Version string in the format of MMM dd yyyy, for example "Jun 26 2022".</returns>
        public static string GetSoftwareVersionDate()
        {
            return License.SwVersionDate;
        }

        /// <summary>
        /// Gets support subscription expiration date.
        /// </summary>
        /// <returns>If the subscription expires, return a string "Support expired". If the subscription has not expired, return a
        /// string "x days remain", where x is the number of days remaining.</returns>
        public static string GetSupportSubscriptionExpiration()
        {
            TimeSpan span;
            Int32 daysRemaining = 0;
            string result = String.Empty;

            // An expired flag short-circuits the date arithmetic, so the message does not depend
            // on either expiry date in that case.
            if (License.Instance.IsSupportExpired() == true)
            {
                result = "Support expired";
            }
            else
            {
                DateTime supportExpiryDate = License.Instance.GetSupportExpiryDate();

                // if license expiration date is bigger than support expiration date, 
                // use support expiration date else use license expiration date
                if (License.LicenseExpiryDate > supportExpiryDate)
                {
                    // The earlier of the licence and support expiry dates bounds the remaining
                    // days, so support never outlives the licence.
                    span = License.Instance.GetSupportExpiryDate().Subtract(DateTime.Now);
                }
                else
                {
                    span = License.LicenseExpiryDate.Subtract(DateTime.Now);
                }

                // check for support expiration
                daysRemaining = Convert.ToInt32(Math.Round(span.TotalDays, MidpointRounding.AwayFromZero));
                // Rounding is away from zero, so 0.5 days left becomes 1, while anything under
                // half a day rounds to 0 and reads as expired; negatives clamp to 0.
                daysRemaining = daysRemaining < 0 ? 0 : daysRemaining;
                // Invariant number formatting keeps the message text identical under every
                // culture, which callers comparing strings rely on.
                result = (daysRemaining == 0) ? "Support expired" : String.Format(CultureInfo.InvariantCulture.NumberFormat, "{0} days remain", daysRemaining);
            }

            return result;
        }

        /// <summary>
        /// Gets the support subscription expiration date. The date format is returned in  YYYY-MM-DD Hr:Min:Sec +0000 (UTC). 
        /// </summary>
        /// <returns>Support subscription expiration date.</returns>
        public static string GetSupportExpiryDate()
        {
            return License.SubscriptionExpiryDate;
        }
    }
}
