/*
 * Contract for checking transfer permission and reading license expiry.
 */
using System;

namespace Fta.Core
{
    public interface ILicenseManager
    {
        bool CanTransfer();
        DateTime? LicenseValidity();
    }
}
