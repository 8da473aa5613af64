namespace Fta.Jobs
{
    /// <summary>
    /// One source of a job, reachable through one or more locators.
    /// </summary>
    public class Source
    {
        public Locator[] Locators { get; set; }
    }
}
