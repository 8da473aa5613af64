using Fta.Jobs;
using Fta.JobProcessors.Helpers;

namespace Fta.JobProcessors
{
    /// <summary>
    /// Creates the processor that runs a job.
    /// </summary>
    public interface IJobProcessorFactory
    {
        IJobProcessor CreateJobProcessor(Job job, JobNotificationManager notificationManager);
    }
}
