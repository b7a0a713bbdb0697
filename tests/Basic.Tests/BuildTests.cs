/*
 * Checks only that the test assembly loads, with no setup.
 */
using Xunit;

namespace Basic.Tests
{
    public class BuildTests
    {
        [Fact]
        public void TestAssemblyLoads()
        {
            Assert.NotNull(typeof(BuildTests).Assembly);
        }
    }
}
