/*
 * Abstract base that implements IJobHandler by leaving all three members abstract for subclasses.
 */
using Fta.Jobs;

namespace Fta.Core
{
    internal abstract class JobHandlerContract : IJobHandler
    {
        public abstract void AddJob(Job job);

        public abstract void CancelJob(long canceledJobId, long requestId);

        public abstract void CancelAllJobs();
    }
}
