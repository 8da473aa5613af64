using System;

using Fta.JobProcessors;

using XsquarePublication;

using ILogger = ProjectBase.Tools.Logging.Wrapper.ILogger;

namespace Fta.Core
{
    /// <summary>
    /// Starts the back end behind the license check and runs until standard input gives a line or
    /// ends.
    /// </summary>
    public static class Program
    {
        private static readonly ILogger Log = ProjectBase.Logging.LoggerHelper.LoggerFactory.GetLogger(typeof(Program));

        public static int Main()
        {
            var licenseManager = new FtaLicenseManager();
            if (!licenseManager.CanTransfer())
            {
                Log.LogError("No valid license for file transfer (validity: " + (licenseManager.LicenseValidity()?.ToString("o") ?? "none") + ")");
                return 1;
            }

            var jobHandler = new JobHandler(new NotificationSender(), new JobProcessorFactory());
            Log.LogInfo("Back end running; press Enter to stop");
            Console.ReadLine();
            jobHandler.CancelAllJobs();
            return 0;
        }
    }
}
