using System;

namespace Fta.Jobs
{
    /// <summary>
    /// Where a source or a destination lies.
    /// </summary>
    public class Locator
    {
        public Uri Path { get; set; }
    }
}
