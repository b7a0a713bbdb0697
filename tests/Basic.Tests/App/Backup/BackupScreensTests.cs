/*
 * Makes a password-protected local backup through the Settings' Backup and restore screens,
 * deletes a customer saved beforehand, then restores that backup with the same password. It checks
 * that the customer is back both in the home list and in the database. Each test owns a HomeApp,
 * which Dispose releases. Until polls a condition every 100 ms for up to 30 s. Each check runs
 * under AndroidHost.UiLock, so views are not read while the UI thread changes them.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Views;
using Android.Widget;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Tests.App.Home;
using Foundation.Core.BusinessLayer.Configuration;
using Xunit;
using R = Basic.Droid.Resource.Id;

namespace Basic.Tests.App.Backup
{
    /// <summary>
    /// Backup and restore through the screens of Settings, from the customer home after setup.
    /// </summary>
    [Collection("Global")]
    public sealed class BackupScreensTests : IDisposable
    {
        /// <summary>
        /// A new app per test; tests in the Global collection run one at a time.
        /// </summary>
        private readonly HomeApp _app = new HomeApp();

        public void Dispose() => _app.Dispose();

        [Fact]
        public void ALocalBackupMadeOnScreenIsRestoredWithItsPasswordAndBringsBackADeletedCustomer()
        {
            var customers = _app.Resolve<ICustomerDataManager>();
            customers.SaveCustomer(new Customer { CustomerId = "Kept", LastName = "Kept", FirstName = "Karla" }, true);
            _app.OpenSettings(R.frag_Settings_txt_BackupAndRestore);
            _app.Tap(R.btnActionBarRight);

            Storage(R.btnBackup).PerformClick();
            _app.Type(R.fileName, "screens");
            _app.Type(R.password, "secret");
            _app.Type(R.passwordConfirmation, "secret");
            _app.Tap(R.btnActionBarRight);
            // The storage row's date changes only once the background backup has finished, so the
            // customer is deleted only after it is in the backup.
            Until(() => Text(Storage(R.txtLastModifiedDate)).StartsWith("Last backup " + DateTime.Now.ToString("dd/MM/yyyy")));
            customers.DeleteCustomer("Kept");
            Storage(R.btnRestore).PerformClick();
            var backups = _app.View<ListView>(R.BackupRestoreListView);
            // The restore list fills in the background; the test waits for exactly one row and
            // picks that row.
            Until(() => backups.ChildCount == 1);
            backups.PerformItemClick(backups.GetChildAt(0), 0, 0);
            _app.Tap(R.btnActionBarRight);
            _app.Type(R.txtPassword, "secret");
            _app.Tap(R.btnActionBarRight);

            // Success needs two things at once: no dialog left open, and a home list holding only
            // the restored customer, written "Last, First".
            Until(() => AndroidHost.Dialogs.Count == 0 && _app.Rows.SequenceEqual(new[] { "Kept, Karla" }));
            Assert.Equal("Karla", customers.GetCustomer("Kept").FirstName);
        }

        /// <summary>The view with the id in the local storage's row (the first) of the storage list.</summary>
        private View Storage(int id) => _app.View<ListView>(R.listBackupSelection).GetChildAt(0).FindViewById<View>(id);

        private static string Text(View view) => ((TextView)view).Text;

        /// <summary>Waits for the screens the app's background work updates.</summary>
        private static void Until(Func<bool> condition)
        {
            // The condition is tried before the elapsed time is checked, so it always gets at
            // least one try; after 30 s the assertion fails the test.
            for (var watch = Stopwatch.StartNew(); !Locked(condition); Thread.Sleep(100))
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(30), "the screen did not change");
            }
        }

        private static bool Locked(Func<bool> condition)
        {
            lock (AndroidHost.UiLock)
            {
                try
                {
                    return condition();
                }
                catch (InvalidOperationException)
                {
                    // An InvalidOperationException during the check counts as not yet met and is
                    // retried; any other exception ends the test.
                    return false;
                }
            }
        }
    }
}
