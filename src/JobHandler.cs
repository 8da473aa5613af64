/*
 * Runs each submitted job on a thread-pool task, keeping a cancellation source per job id in a
 * concurrent dictionary. AddJob registers the source and starts the task, and a continuation
 * removes the entry when the task ends. CancelJob and CancelAllJobs signal those sources, and
 * CancelJob also sends a canceled notification.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

using Fta.Errors;
using Fta.Jobs;
using Fta.JobProcessors;
using Fta.JobProcessors.Helpers;

using XsquarePublication;

using ILogger = ProjectBase.Tools.Logging.Wrapper.ILogger;

namespace Fta.Core
{
    /// <summary>
    /// JobHandler is responsible for Job Processor instance creation.
    /// </summary>
    public class JobHandler : IJobHandler
    {
        private static readonly ILogger Log = ProjectBase.Logging.LoggerHelper.LoggerFactory.GetLogger(typeof(JobHandler));

        /// <summary>
        /// An entry lives from a successful AddJob until the task's continuation removes it, so a
        /// cancelled job can still be found until its task finishes.
        /// </summary>
        private readonly ConcurrentDictionary<long, CancellationTokenSource> _ctsByJobId;
        private readonly IJobProcessorFactory _jobFactory;
        private readonly INotificationSender _notificationSender;

        public JobHandler(INotificationSender notificationSender, IJobProcessorFactory jobFactory)
        {
            _jobFactory = jobFactory;
            _notificationSender = notificationSender;

            _ctsByJobId = new ConcurrentDictionary<long, CancellationTokenSource>();
        }

        /// <summary>
        /// Create a new JobProcessor and execute it asynchronously
        /// </summary>
        /// <exception cref="TorbetorStatusException">When job is already registered</exception>
        public void AddJob(Job job)
        {
            var cts = new CancellationTokenSource();
            IJobProcessor processor = _jobFactory.CreateJobProcessor(job, new JobNotificationManager(_notificationSender));

            // The id is registered before the task starts, so a duplicate id is rejected without
            // running anything, and TryAdd keeps that check atomic across threads.
            if (!_ctsByJobId.TryAdd(job.JobId, cts))
            {
                throw new TorbetorStatusException(Torbetor.XStatusCode.FTA_JobIdAlreadyRegistered);
            }

            // Passing cts.Token lets Task.Run skip ProcessJob if the job is cancelled before the
            // task begins; the continuation still runs in that case, so the entry is removed
            // either way.
            Task.Run(
                () =>
                {
                    ProcessJob(processor, cts.Token); 
                }, 
                cts.Token)
                .ContinueWith(ant => RemoveCancellationSource(job));
        }

        public void CancelJob(long canceledJobId, long requestId)
        {
            CancellationTokenSource cts;
            if (!_ctsByJobId.TryGetValue(canceledJobId, out cts))
            {
                throw new TorbetorStatusException(Torbetor.XStatusCode.FTA_InvalidJobIdentifier);
            }

            Log.LogInfo("Cancel " + canceledJobId + " (operation : " + requestId + ")");

            cts.Cancel();

            // This notification is keyed by requestId and sent right after signalling, without
            // waiting for the processor to stop.
            var cancelNotification = new Notification(requestId, Advise.JobNotification.EState.atsCANCELED);
            cancelNotification.SetSourceValue(Advise.JobNotification.EJobKey.atjkJOBID, "0");
            cancelNotification.SetSourceValue(Advise.JobNotification.EJobKey.atjkNONE, "0");
            _notificationSender.Send(cancelNotification);
        }

        public void CancelAllJobs()
        {
            Log.LogInfo("Cancelling all jobs");
            // This only signals; each task's continuation removes its entry, and no notifications
            // are sent here.
            foreach (var cts in _ctsByJobId.Values)
            {
                cts.Cancel();
            }
        }

        private void ProcessJob(IJobProcessor processor, CancellationToken cancelToken)
        {
            // Exceptions are caught and logged so the task ends normally rather than faulted.
            try
            {
                processor.Process(cancelToken);
            }
            catch (Exception e)
            {
                Log.LogFatal(e.Message);
                Log.LogFatal(e.StackTrace);
            }
        }

        private void RemoveCancellationSource(Job job)
        {
            CancellationTokenSource cts;
            if (!_ctsByJobId.TryRemove(job.JobId, out cts))
            {
                Log.LogError("Can't remove task from list : " + job.JobId);
            }
        }
    }
}
