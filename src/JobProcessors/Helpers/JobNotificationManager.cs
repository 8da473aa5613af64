/*
 * Wraps a job id and state in a notification and hands it to the sender in one call, so every
 * state change goes out as a single send.
 */
using Advise.JobNotification;

using XsquarePublication;

namespace Fta.JobProcessors.Helpers
{
    /// <summary>
    /// Sends a job's state changes through the notification sender.
    /// </summary>
    public class JobNotificationManager
    {
        private readonly INotificationSender _notificationSender;

        public JobNotificationManager(INotificationSender notificationSender)
        {
            _notificationSender = notificationSender;
        }

        public void Notify(long jobId, EState state)
        {
            var notification = new Notification(jobId, state);
            // Besides the notification's own id, the job id is also stored as text under the
            // job-id key.
            notification.SetSourceValue(EJobKey.atjkJOBID, jobId.ToString());
            _notificationSender.Send(notification);
        }
    }
}
