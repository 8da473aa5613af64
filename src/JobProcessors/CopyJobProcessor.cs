using System.IO;
using System.Linq;
using System.Threading;

using Advise.JobNotification;

using Fta.Jobs;
using Fta.JobProcessors.Helpers;

namespace Fta.JobProcessors
{
    /// <summary>
    /// Copies the file of each source's first file locator into the destination folder, then
    /// notifies completion.
    /// </summary>
    public class CopyJobProcessor : IJobProcessor
    {
        private readonly Job _job;
        private readonly JobNotificationManager _notificationManager;

        public CopyJobProcessor(Job job, JobNotificationManager notificationManager)
        {
            _job = job;
            _notificationManager = notificationManager;
        }

        /// <summary>
        /// Returns without notice when cancelled: the cancel notice is sent by the job handler.
        /// </summary>
        public void Process(CancellationToken cancelToken)
        {
            foreach (var source in _job.Sources)
            {
                if (cancelToken.IsCancellationRequested)
                {
                    return;
                }
                var file = source.Locators.First(l => l.Path.IsFile).Path.LocalPath;
                File.Copy(file, Path.Combine(_job.Destination.Path.LocalPath, Path.GetFileName(file)), true);
            }
            _notificationManager.Notify(_job.JobId, EState.atsCOMPLETED);
        }
    }
}
