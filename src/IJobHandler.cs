using Fta.Jobs;

namespace Fta.Core
{
    /// <summary>
    /// Manage list of running job, and provide basic methods to manage job.
    /// </summary>
    public interface IJobHandler
    {
        /// <summary>
        /// Add a new job to the pool of running task
        /// </summary>
        /// <exception cref="TorbetorStatusException">When job is already registered</exception>
        void AddJob(Job job);

        /// <summary>
        /// Cancel the running job
        /// </summary>
        /// <exception cref="TorbetorStatusException">When no Job associated with canceledJobId</exception>
        /// <param name="canceledJobId">Job identifier not command identifier</param>
        void CancelJob(long canceledJobId, long requestId);

        /// <summary>
        /// Requests cancellation of every running job; no notice is sent per job.
        /// </summary>
        void CancelAllJobs();
    }
}
