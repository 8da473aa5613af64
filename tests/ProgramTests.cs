/*
 * Expects Main to return 1, the exit code of the licence-refused path.
 */
using Xunit;

namespace Fta.Core.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void Main_WithLicenseRefused_Returns1()
        {
            Assert.Equal(1, Program.Main());
        }
    }
}
