using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Keysight.Flo.Licensing.Api;

namespace Keysight.BG1000A
{
    /// <summary>
    /// Singleton built once on first use of the type; the constructor runs the licence check, so
    /// reading any static property or method triggers it.
    /// </summary>
    internal sealed class License
    {
        const string featureName = "BenchVueDAQ";

        internal static License Instance
        {
            get
            {
                return instance;
            }
        }
        private License()
        {
            // initialize license manager members
            this._isLicenseValid = false;
            this._errorCode = ErrorCode.NoLicense;
            this._unhandledErrorMessage = String.Empty;
            // Reads version strings from the assembly file on disk, so Location must point at a
            // real file for this to work.
            FileVersionInfo info = System.Diagnostics.FileVersionInfo.GetVersionInfo(this.GetType().Assembly.Location);
            this._swVersion = info.FileVersion;
            // ProductVersion is parsed later as a yyyy.mmdd date by IsSupportExpired, so it must
            // keep that form or the check throws.
            this._swVerDate = info.ProductVersion;
            // begin checking the license after license manager members have been initialized
            CheckLicense();
        }

        private void CheckLicense()
        {
            try
            {
                // Init the multiprovider to check for multiple licenses. If using Bv DAQ constructor, use featurename BenchVueDAQ, or blank quotes
                LicenseMultiprovider.Init(featureName);  
               
                // Watch for license server disconnect & reconnect
                LicenseMultiprovider.ServerConnectionLost += LicenseMultiprovider_ServerConnectionLost;
                // Handlers stay subscribed to the static provider events; a restore runs
                // CheckLicense again, which subscribes again, so each reconnect adds another pair
                // of handlers.
                LicenseMultiprovider.ServerConnectionRestored += LicenseMultiprovider_ServerConnectionRestored;

                List<LicenseConfig> lstLicenses = LicenseMultiprovider.GetAvailableFeatureList().ToList();

                // Each entry overwrites the result, so when no matching feature is accepted the
                // outcome reflects the last entry, not the best one; only a successful checkout
                // stops the loop early.
                for (int i = 0; i < lstLicenses.Count; i++)
                {
                    // The local is replaced by the out value of TryCheckOut below, so later calls
                    // use the provider's returned config.
                    LicenseConfig license = lstLicenses[i];
                    if (license.Feature.Equals(featureName, StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Get the license version, which is the support date
                        _subscriptionExpiryDate = license.Version;

                        // Get the expiry date of the license, which is available for Weekly & Monthly licenses 
                        _licenseExpiryDate = license.ExpirationDate;

                        // Check the license version for empty (this is a normal license), or supportdate
                        if (string.IsNullOrEmpty(_subscriptionExpiryDate))
                        {
                            // An empty Version is treated as no usable licence, and it also keeps
                            // GetSupportExpiryDate from splitting an empty string.
                            _isLicenseValid = false;
                            _errorCode = ErrorCode.NoLicense;
                        }
                        else if (IsSupportExpired())
                        {
                            _isLicenseValid = false;
                            _errorCode = ErrorCode.BeyondSupportSubscriptionDate;
                        }
                        else  // The license is valid, not expired, and not beyond support
                        {
                            // it's possible that we are in the middle of halting license dialog, so try not to give message to user, just to check
                            // License API will check out/in regardless of actual license count, so we need this to prevent Checkout exception header from
                            // showing
                            if (LicenseMultiprovider.TryCheckOut(license.Feature, license.Version, 1, CheckoutsSharing.Allowed, out license)) //does checkout & checks in too
                            {
                                // The trial checkout can succeed even when the pool is exhausted,
                                // so a real checkout is still needed to confirm a seat; the seat
                                // is returned at once because only validity is being tested.
                                try
                                {
                                    LicenseMultiprovider.CheckOut(license.Feature, license.Version, 1, CheckoutsSharing.Allowed); //now make the actual checkout
                                    _isLicenseValid = true;
                                    _errorCode = ErrorCode.NoError;
                                    LicenseMultiprovider.CheckIn(license.Feature); // release license back to pool
                                    break;  // We found a valid license, so stop searching more licenses
                                }
                                catch (LicenseCheckoutException) // There are too many active clients, so can't use the license
                                {
                                    _isLicenseValid = false;
                                    _errorCode = ErrorCode.NoLicense;
                                }
                            }
                            else // We own the license, but there aren't enough in the license pool (too many active clients)
                            {
                                _isLicenseValid = false;
                                _errorCode = ErrorCode.NoLicense;
                            }
                        }
                    }
                    else
                    {
                        _isLicenseValid = false;
                        _errorCode = ErrorCode.NoLicense;
                    }
                }    
                // Skipped when an exception is thrown, so provider resources are only released on
                // the normal path.
                LicenseMultiprovider.Finish();    // release FlexNet resources
            }
            catch (LicenseProviderException) // can not find license provider dll or license manager is not existed, or function is failed.
            {
                _isLicenseValid = false;
                _errorCode = ErrorCode.CannotFindAnyLicenseProvider;
            }
            catch (Exception exp)
            {
                this._isLicenseValid = false;
                // Error codes are chosen by matching message text, so a change to the provider's
                // wording falls through to UnhandledLicenseError.
                if (exp.Message.Contains("64-bit"))
                {
                    this._errorCode = ErrorCode.CanBeUsedIn64Bit;
                }
                else if (exp.Message.Contains("Could not find FloLicenseProvider.dll"))
                {
                    this._errorCode = ErrorCode.CannotFindFloLicenseProviderDll;
                }
                else
                {
                    this._errorCode = ErrorCode.UnhandledLicenseError;
                    this._unhandledErrorMessage = exp.Message;
                }
            }
        }

        private void LicenseMultiprovider_ServerConnectionRestored(object sender, LicenseConnectionEventArgs e)
        {
            CheckLicense();
        }

        private void LicenseMultiprovider_ServerConnectionLost(object sender, LicenseConnectionEventArgs e)
        {
            // Validity is not restored here; it only comes back when the restore event reruns the
            // full check.
            _isLicenseValid = false;
            _errorCode = ErrorCode.LicenseServerConnectionLost;
        }

        internal static string SwVersion
        {
            get
            {
                return Instance._swVersion;
            }
        }
        internal static string SwVersionDate
        {
            get
            {
                return Instance._swVerDate;
            }
        }
        internal static string SubscriptionExpiryDate   //License Support date like "2020.1130" for subscription license
        {
            get
            {
                return Instance._subscriptionExpiryDate;
            }
        }
        internal static DateTime LicenseExpiryDate  // later than support date, only applicable to temp license (weekly or monthly) or Perpetual + annual product support
        {
            get
            {
                return Instance._licenseExpiryDate;
            }
        }

        internal static bool IsValid()
        {
            return Instance._isLicenseValid;
        }

        /// <summary>
        /// The enum is returned as its raw number, so the ErrorCode member values form the reported
        /// code set.
        /// </summary>
        internal static ushort GetErrorCode()
        {
            return (ushort)Instance._errorCode;
        }

        internal static string GetUnhandledErrorMessage()
        {
            return Instance._unhandledErrorMessage;
        }

        /// <summary>
        /// Parses "yyyy.mmdd", for example "2020.1130" gives 30 Nov 2020. The part after the dot
        /// must have at least four characters or Substring throws; bad digits throw FormatException
        /// and impossible dates throw ArgumentOutOfRangeException, which CheckLicense reports as an
        /// unhandled error.
        /// </summary>
        internal DateTime GetSupportExpiryDate()
        {
           /* 
            * Subscription-then-Perpetual
            * OnetoOne Bundled Support  (Only appropriate for bundle at the moment)
            * Support expires on the date shown in the License Details section as ‘Support’
            * Once expired you can re-enable support
            * Coverage begins at the date the order was placed
            * Updates will only apply if the SW version date is equal or less than the support expiration date.
            */
            string[] elements = _subscriptionExpiryDate.Split('.');  // expiration of contract is a 'version' in the license string.
            int year = System.Convert.ToInt32(elements[0].Trim());
            int month = System.Convert.ToInt32(elements[1].Substring(0, 2).Trim());
            int day = System.Convert.ToInt32(elements[1].Substring(2, 2).Trim());
            DateTime supportDate = new DateTime(year, month, day);

            return supportDate;
        }

        internal bool IsSupportExpired()
        {
            bool res = false; // not expired

            // The software date uses the same yyyy.mmdd layout as the support date, taken from
            // ProductVersion.
            string[] verDateElements = _swVerDate.Split('.');
            int verYear = System.Convert.ToInt32(verDateElements[0].Trim());
            int verMonth = System.Convert.ToInt32(verDateElements[1].Substring(0, 2).Trim());
            int verDay = System.Convert.ToInt32(verDateElements[1].Substring(2, 2).Trim());
            DateTime verDate = new DateTime(verYear, verMonth, verDay);

            DateTime supportDate = GetSupportExpiryDate();
            TimeSpan diff;

            // Compares the software date against the earlier of licence expiry and support date.
            // For example, support 2020.1130, expiry 2021-06-01 and software 2020.1201 give -1
            // day, so support counts as expired.
            if (_licenseExpiryDate > supportDate)
            {
                // License expiry date is later than support, such as weekly or monthly, or eval, use the support date
                diff = supportDate.Subtract(verDate);
            }
            else
            {
                // license expiry date is less (sooner) than support date like 1-year which has support within the contract year, so use license expiry date
                // Sometimes this subscription-then-perpetual will have an expiry that matches support.
                diff = _licenseExpiryDate.Subtract(verDate);
            }

            // Both DateTimes are built with midnight times here, so TotalDays is a whole number
            // when the expiry has no time part, and rounding only matters when it does. A software
            // date equal to the limit gives 0 and is not expired.
            if (System.Convert.ToInt32(Math.Round(diff.TotalDays, MidpointRounding.AwayFromZero)) < 0)
            {
                res = true; // expired
            }

            return res;
        }

        //  Local Data

        private readonly string _swVersion;
        private readonly string _swVerDate;
        private bool _isLicenseValid;
        private ErrorCode _errorCode;
        private string _subscriptionExpiryDate; // format is yyyy.mmdd
        private string _unhandledErrorMessage;
        private DateTime _licenseExpiryDate;

        /// <summary>
        /// Constructed by the static initializer, so an exception escaping the constructor would
        /// surface as a TypeInitializationException; CheckLicense catches everything to avoid that.
        /// </summary>
        private static readonly License instance = new License();
    }
}
