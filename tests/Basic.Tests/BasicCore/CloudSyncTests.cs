/*
 * Checks cloud sync end to end against the stub server from `CloudServerFixture`. One database
 * saves and changes a customer, and a sync pushes it. A second database pulls it with
 * `CloudSyncManager.Sync` and must see the changed values. `ElapsedTimer` runs the sync callback
 * inside `StartSyncTimer` itself, so each sync has finished before that call returns.
 */
using System;
using Autofac;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Core.ServiceAccessLayer;
using Foundation.Core.BusinessLayer.Utilities;
using Xunit;

namespace Basic.Tests.BasicCore
{
    /// <summary>
    /// xUnit runs tests of one collection one after another. That keeps these tests off the shared
    /// static settings and database paths at the same time.
    /// </summary>
    [Collection("Global")]
    public class CloudSyncTests : IClassFixture<CloudServerFixture>
    {
        /// <summary>
        /// The platform's one-shot timer, elapsing at once (the sync interval is 15 minutes).
        /// </summary>
        private sealed class ElapsedTimer : ITimer
        {
            public void StartTimer(long interval, Action callback)
            {
                // Runs the callback synchronously on the caller's thread and ignores the interval.
                callback();
            }

            public void RestartTimer(long interval)
            {
            }

            public void StopTimer()
            {
            }

            public bool IsTimerRunning()
            {
                return false;
            }
        }

        /// <summary>
        /// 006's SyncTimer line and the platform timer (the rest as BootstrapperBase registers it).
        /// </summary>
        private static void RegisterSyncTimer(ContainerBuilder containerBuilder)
        {
            // One `SyncTimer` per lifetime scope, so resolving it twice in one database gives the
            // same instance.
            containerBuilder.RegisterType<SyncTimer>().InstancePerLifetimeScope();
            containerBuilder.RegisterType<ElapsedTimer>().As<ITimer>();
        }

        [Fact]
        public void ChangedCustomer_PushedByOneSync_PulledIntoAnEmptyDbByAnother()
        {
            var customer = new Customer { CustomerId = "c1", FirstName = "Ada", LastName = "King", MobileNumber = "555", Age = 36,
                DateOfBirth = new DateTime(1815, 12, 10), EmailId = "ada@example.org", Notes = "left ear first", IsAudiogramExists = true };
            using (var db = new BasicCoreDb(RegisterSyncTimer))
            {
                var customers = db.Resolve<ICustomerDataManager>();
                customers.SaveCustomer(customer, true);
                customer.MobileNumber = "556";
                // Saved a second time after the change, so the record pushed must carry 556 rather
                // than the first value, 555.
                customers.SaveCustomer(customer);

                db.Resolve<SyncTimer>().StartSyncTimer();

                // An empty list shows that a successful push clears the customer's change mark.
                Assert.Empty(customers.GetChangedCustomers());
            }
            using (var db = new BasicCoreDb(RegisterSyncTimer))
            {
                // The customer reaches this database only through this pull from the server.
                db.Resolve<CloudSyncManager>().Sync();

                var customers = db.Resolve<ICustomerDataManager>();
                var pulled = customers.GetCustomerByGuid(customer.Guid);
                Assert.Equal(("Ada", "King", "556", true), (pulled.FirstName, pulled.LastName, pulled.MobileNumber, pulled.IsAudiogramExists));
                Assert.Equal((customer.DateOfBirth, "ada@example.org", "left ear first"), (pulled.DateOfBirth, pulled.EmailId, pulled.Notes));
                // Pulled records are not marked as changed, so they would not be pushed straight
                // back.
                Assert.Empty(customers.GetChangedCustomers());
            }
        }
    }
}
