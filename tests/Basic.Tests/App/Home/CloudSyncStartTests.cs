using Basic.Core.ServiceAccessLayer;
using Xunit;

namespace Basic.Tests.App.Home
{
    /// <summary>
    /// The cloud sync of the running app: the customer home starts the sync timer when the user opted in.
    /// </summary>
    [Collection("Global")]
    public sealed class CloudSyncStartTests
    {
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void TheHomeStartsTheSyncTimerOnlyWithTheCloudOptIn(bool cloudOptIn)
        {
            using (var app = new HomeApp(cloudOptIn))
            {
                // Both values are run: without the opt-in, the timer must stay stopped.
                Assert.Equal(cloudOptIn, app.Resolve<SyncTimer>().IsTimerRunning());
            }
        }
    }
}
