using System;

namespace Fta.Core
{
    /// <summary>
    /// Do not manage license operations. Default instance to use if you want to bypass all control
    /// </summary>
    public class NoLicenseManager : ILicenseManager
    {
        /// <summary>
        /// Always allows transfer, bypassing any license check.
        /// </summary>
        public bool CanTransfer()
        {
            return true;
        }

        public DateTime? LicenseValidity()
        {
            // MaxValue makes the license never appear to expire.
            return DateTime.MaxValue;
        }
    }
}
