/*
 * Tests JobHandler using a RecordingSender and either the real copy factory or WaitingFactory,
 * whose processor blocks until its token is cancelled. The tests never assume a processor has run
 * or finished when AddJob or a cancel call returns. Instead they wait on semaphores or on the
 * blocking collection, each wait bounded by Timeout.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;

using Advise.JobNotification;

using Fta.Errors;
using Fta.JobProcessors;
using Fta.JobProcessors.Helpers;
using Fta.Jobs;

using Torbetor;

using XsquarePublication;

using Xunit;

namespace Fta.Core.Tests
{
    public class JobHandlerTests
    {
        /// <summary>
        /// Bounds every wait, so a job that never starts, ends or notifies fails its assertion
        /// instead of hanging the run.
        /// </summary>
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);

        private class RecordingSender : INotificationSender
        {
            /// <summary>
            /// A blocking collection, so TryTake can wait for a notification added from another
            /// thread.
            /// </summary>
            public readonly BlockingCollection<Notification> Sent = new BlockingCollection<Notification>();

            public void Send(Notification notification)
            {
                Sent.Add(notification);
            }
        }

        /// <summary>
        /// Its processors run until their token is cancelled.
        /// </summary>
        private class WaitingFactory : IJobProcessorFactory, IJobProcessor
        {
            /// <summary>
            /// Both semaphores are shared by every job of the handler, because one instance serves
            /// all of them. Their counts therefore add up across jobs: two started jobs give
            /// Started two releases.
            /// </summary>
            public readonly SemaphoreSlim Started = new SemaphoreSlim(0);
            public readonly SemaphoreSlim Ended = new SemaphoreSlim(0);

            public IJobProcessor CreateJobProcessor(Job job, JobNotificationManager notificationManager)
            {
                // Ignores the job and the manager, so these processors never send a notification
                // themselves.
                return this;
            }

            public void Process(CancellationToken cancelToken)
            {
                Started.Release();
                // Blocks until the token is cancelled; nothing else lets Process return.
                cancelToken.WaitHandle.WaitOne();
                Ended.Release();
            }

            /// <summary>
            /// Takes count releases, each within Timeout. For example, count 2 fails unless two
            /// Process calls reached the semaphore.
            /// </summary>
            public void WaitAll(SemaphoreSlim semaphore, int count)
            {
                for (int i = 0; i < count; i++)
                {
                    Assert.True(semaphore.Wait(Timeout));
                }
            }
        }

        private static Locator FileLocator(string path)
        {
            return new Locator { Path = new Uri(path) };
        }

        /// <summary>
        /// A job copying the named files, written under root/in, into root/out.
        /// </summary>
        private static Job CopyJob(long jobId, string root, params string[] names)
        {
            var sourceFolder = Path.Combine(root, "in");
            var destination = Path.Combine(root, "out");
            Directory.CreateDirectory(sourceFolder);
            Directory.CreateDirectory(destination);
            // Each file's content is its own name, so reading the copy back checks that the right
            // file arrived. Each source has exactly one file URI locator, the one CopyJobProcessor
            // picks.
            var sources = Array.ConvertAll(names, name =>
            {
                File.WriteAllText(Path.Combine(sourceFolder, name), name);
                return new Source { Locators = new[] { FileLocator(Path.Combine(sourceFolder, name)) } };
            });
            return new Job { JobId = jobId, Sources = sources, Destination = FileLocator(destination) };
        }

        [Fact]
        public void AddJob_CopiesEachSourceAndNotifiesCompletion()
        {
            // A fresh folder under the temp path keeps runs from sharing files.
            var root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            var destination = Path.Combine(root, "out");
            var sender = new RecordingSender();

            new JobHandler(sender, new JobProcessorFactory()).AddJob(CopyJob(42, root, "a.txt", "b.txt"));

            // Waits up to Timeout for the first notification, sent once all sources are copied.
            Assert.True(sender.Sent.TryTake(out var notification, Timeout));
            Assert.Equal(42, notification.Id);
            Assert.Equal(EState.atsCOMPLETED, notification.State);
            Assert.Equal("42", notification.SourceValues[EJobKey.atjkJOBID]);
            Assert.Equal("a.txt", File.ReadAllText(Path.Combine(destination, "a.txt")));
            Assert.Equal("b.txt", File.ReadAllText(Path.Combine(destination, "b.txt")));
            // After one take the collection is empty, which shows exactly one notification was
            // sent.
            Assert.Empty(sender.Sent);
            Directory.Delete(root, true);
        }

        [Fact]
        public void RunningJob_IsRefusedTwiceThenCancelled_UnknownIdIsRefused()
        {
            var sender = new RecordingSender();
            var factory = new WaitingFactory();
            var handler = new JobHandler(sender, factory);
            // A job with no sources is enough, since WaitingFactory never reads them.
            handler.AddJob(new Job { JobId = 7 });
            factory.WaitAll(factory.Started, 1);

            // The first job with id 7 is still blocked in Process, so this second id 7 counts as a
            // duplicate.
            var duplicate = Assert.Throws<TorbetorStatusException>(() => handler.AddJob(new Job { JobId = 7 }));
            Assert.Equal(XStatusCode.FTA_JobIdAlreadyRegistered, duplicate.StatusCode);

            // The notification asserted below carries 99, the second argument, not the job id 7.
            handler.CancelJob(7, 99);
            factory.WaitAll(factory.Ended, 1);
            Assert.True(sender.Sent.TryTake(out var notification, Timeout));
            Assert.Equal(99, notification.Id);
            Assert.Equal(EState.atsCANCELED, notification.State);

            // Id 8 was never added, so it is refused.
            var unknown = Assert.Throws<TorbetorStatusException>(() => handler.CancelJob(8, 100));
            Assert.Equal(XStatusCode.FTA_InvalidJobIdentifier, unknown.StatusCode);
        }

        [Fact]
        public void CancelAllJobs_EndsEveryRunningJob()
        {
            var factory = new WaitingFactory();
            var handler = new JobHandler(new RecordingSender(), factory);
            handler.AddJob(new Job { JobId = 1 });
            handler.AddJob(new Job { JobId = 2 });
            factory.WaitAll(factory.Started, 2);

            handler.CancelAllJobs();

            // Two Ended releases show that both jobs' tokens were cancelled.
            factory.WaitAll(factory.Ended, 2);
        }

        [Fact]
        public void CopyJobProcessor_WithCancelledToken_CopiesAndSendsNothing()
        {
            var root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            var sender = new RecordingSender();
            var processor = new CopyJobProcessor(CopyJob(5, root, "a.txt"), new JobNotificationManager(sender));

            // The token is already cancelled, so the loop returns before the first copy and Notify
            // is never reached. The out folder stays empty, though CopyJob created it.
            processor.Process(new CancellationToken(true));

            Assert.Empty(Directory.GetFiles(Path.Combine(root, "out")));
            Assert.Empty(sender.Sent);
            Directory.Delete(root, true);
        }
    }
}
