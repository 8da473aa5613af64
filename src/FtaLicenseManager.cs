using Advise.Common.LicenseManagement;
using System;

namespace Fta.Core
{
    /// <summary>
    /// Manage license operations
    /// </summary>
    public class FtaLicenseManager : ILicenseManager
    {
        /// <summary>
        /// Affected to Advise.AX.AspUtilExt.BD_TYPEAPP_FTP_EX
        /// </summary>
        private const int FtaLicense = 65;

        private readonly LicenseManager _manager;

        public FtaLicenseManager()
        {
            _manager = new LicenseManager();
        }

        /// <summary>
        /// Indicates if the current license is activate and allow file transfer
        /// </summary>
        public bool CanTransfer()
        {
            // Both the license type and the Aspera module must be valid for a transfer to be
            // allowed.
            return _manager.HasValidLicense(FtaLicense, (int)Modules.Aspera);
        }

        /// <summary>
        /// Get the license validity (after this date, license must be updated).
        /// </summary>
        public DateTime? LicenseValidity()
        {
            // Null is passed through as returned by the license manager.
            return _manager.GetLicenseValidityTime(FtaLicense, (int)Modules.Aspera);
        }

        private enum Modules
        {
            Aspera = 10
        }
    }
}
