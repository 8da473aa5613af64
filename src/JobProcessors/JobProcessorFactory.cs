using Fta.Jobs;
using Fta.JobProcessors.Helpers;

namespace Fta.JobProcessors
{
    /// <summary>
    /// Creates a copy processor for each job.
    /// </summary>
    public class JobProcessorFactory : IJobProcessorFactory
    {
        public IJobProcessor CreateJobProcessor(Job job, JobNotificationManager notificationManager)
        {
            return new CopyJobProcessor(job, notificationManager);
        }
    }
}
