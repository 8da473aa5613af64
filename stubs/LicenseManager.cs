// Stand-in for the licence server's client: it always refuses, whatever licence type and module
// are asked for.
using System;

namespace Advise.Common.LicenseManagement
{
    public class LicenseManager
    {
        public bool HasValidLicense(int licenseType, int module)
        {
            return false;
        }

        public DateTime? GetLicenseValidityTime(int licenseType, int module)
        {
            return null;
        }
    }
}
