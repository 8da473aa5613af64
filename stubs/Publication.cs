// Stand-in for the publication to the orchestrating server: NotificationSender writes each
// notification as one line (id, state, key=value pairs) to standard output.
using System;
using System.Collections.Generic;
using System.Linq;

using Advise.JobNotification;

namespace XsquarePublication
{
    public interface INotificationSender
    {
        void Send(Notification notification);
    }

    public class Notification
    {
        public Notification(long id, EState state)
        {
            Id = id;
            State = state;
        }

        public long Id { get; }

        public EState State { get; }

        public IDictionary<EJobKey, string> SourceValues { get; } = new Dictionary<EJobKey, string>();

        public void SetSourceValue(EJobKey key, string value)
        {
            SourceValues[key] = value;
        }
    }

    public class NotificationSender : INotificationSender
    {
        public void Send(Notification notification)
        {
            var values = notification.SourceValues.Select(pair => " " + pair.Key + "=" + pair.Value);
            Console.WriteLine(notification.Id + " " + notification.State + string.Concat(values));
        }
    }
}
