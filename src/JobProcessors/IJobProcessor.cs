using System.Threading;

namespace Fta.JobProcessors
{
    /// <summary>
    /// Runs one job; stops when the token is cancelled.
    /// </summary>
    public interface IJobProcessor
    {
        void Process(CancellationToken cancelToken);
    }
}
