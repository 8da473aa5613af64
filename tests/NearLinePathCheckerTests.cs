/*
 * Runs NearLinePathChecker against its shipped settings. The assertions hold only if /mnt/nearline
 * lies under a configured near-line root and /data does not.
 */
using System;

using Fta.Jobs;

using Xunit;

namespace Fta.Core.Tests
{
    public class NearLinePathCheckerTests
    {
        private static Source SourceAt(params string[] paths)
        {
            return new Source { Locators = Array.ConvertAll(paths, path => new Locator { Path = new Uri(path) }) };
        }

        [Fact]
        public void NearLineRootsComeFromTheShippedSettings()
        {
            Assert.True(NearLinePathChecker.IsNearLineJobSource(new[] { SourceAt("file:///mnt/nearline/a.mxf") }));
            Assert.False(NearLinePathChecker.IsNearLineJobSource(new[] { SourceAt("file:///data/a.mxf") }));
            // One matching locator among several sources is enough, even when an http source comes
            // first.
            Assert.True(NearLinePathChecker.IsNearLineJobSource(new[] { SourceAt("http://host/a.mxf"), SourceAt("file:///mnt/nearline/b.mxf") }));
            // A parent folder is not a subfolder of its own child.
            Assert.False(NearLinePathChecker.IsSubFolder("/mnt", "/mnt/nearline"));
        }
    }
}
