namespace Fta.Jobs
{
    /// <summary>
    /// A transfer job: its sources and the folder they are copied into.
    /// </summary>
    public class Job
    {
        public long JobId { get; set; }
        public Source[] Sources { get; set; }
        public Locator Destination { get; set; }
    }
}
