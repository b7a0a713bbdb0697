/*
 * Exercises the local, Dropbox and Google Drive backup handlers resolved from the app's container,
 * each against a started StartupApp that holds one customer, "Kept". The Dropbox folder variable
 * is pointed into the app's home before Start and put back after Dispose, so the handler writes
 * where the tests can look. A typical test backs up with a password, deletes the customer, and
 * restores to see the customer return. The cloud tests first wait for the sign-in event before
 * using the handler.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Android.App;
using Autofac;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Core.DataLayer;
using Basic.Droid;
using Basic.Droid.ApplicationLayer.BackupRestore;
using Basic.Tests.App.Startup;
using Basic.Tests.BasicCore;
using Dropbox.Api;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.Manager;
using Foundation.Core.DataAccessLayer;
using Xunit;

namespace Basic.Tests.Backup
{
    /// <summary>
    /// The app started as Android starts it, with its storage and the Dropbox stand-in's folder in a temp folder and its
    /// settings pointed at the replacement server; backups made, listed, restored and deleted through the handlers the
    /// bootstrapper registers, as BackupRestoreFragment calls them.
    /// </summary>
    [Collection("Global")]
    public sealed class BackupRestoreTests : IClassFixture<CloudServerFixture>, IDisposable
    {
        /// <summary>
        /// Every backup made here uses this password; the refusal test passes a different one to
        /// Restore.
        /// </summary>
        private const string Password = "backup password";
        private readonly StartupApp _app = new StartupApp();
        /// <summary>
        /// The app's home from the environment; the Dropbox folder is made under it.
        /// </summary>
        private readonly string _home = Environment.GetEnvironmentVariable(AndroidHost.HomeVariable);
        /// <summary>
        /// Kept so Dispose can put the variable back, since the environment is shared by every test
        /// in the process.
        /// </summary>
        private readonly string _previousDropbox = Environment.GetEnvironmentVariable(DropboxFolder.Variable);
        private readonly ICustomerDataManager _customers;

        public BackupRestoreTests()
        {
            // Set before Start, so the app reads the test folder.
            Environment.SetEnvironmentVariable(DropboxFolder.Variable, Path.Combine(_home, "dropbox"));
            _app.Start();
            _customers = Resolve<ICustomerDataManager>();
            // The customer that each test deletes and then expects back, or not.
            _customers.SaveCustomer(new Customer { CustomerId = "Kept", LastName = "Kept" }, true);
        }

        public void Dispose()
        {
            _app.Dispose();
            Environment.SetEnvironmentVariable(DropboxFolder.Variable, _previousDropbox);
        }

        [Fact]
        public void LocalBackup_IsListedWithItsDate_AndItsRestoreBringsBackADeletedCustomer()
        {
            var local = Resolve<LocalHandler>();

            Assert.True(local.Backup(Password, "backup.db"));
            var listed = Assert.Single(local.ListAllBackups());
            // Deleted after the backup, so only a restore can bring it back.
            _customers.DeleteCustomer("Kept");

            Assert.Equal("backup.db", listed.FileName);
            // ModifiedDate is a string in dd/MM/yyyy HH:mm:ss; it is parsed with the invariant
            // culture and must be within a minute of now.
            var date = DateTime.ParseExact(listed.ModifiedDate, "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
            Assert.True(Math.Abs((DateTime.Now - date).TotalMinutes) < 1);
            // The first 15 bytes of the backup are not the SQLite header text, so the file is not
            // a plain copy of the database.
            Assert.NotEqual("SQLite format 3", Encoding.ASCII.GetString(File.ReadAllBytes(Path.Combine(DbData.DbBackupDirectory, "backup.db")), 0, 15));
            Assert.True(local.Restore(Password, "backup.db"));
            Assert.Equal("Kept", _customers.GetCustomer("Kept").LastName);
        }

        // Refused when the backup doesn't open with the password, or holds another brand's data; the app keeps its own database.
        [Theory]
        [InlineData("wrong password", EnumBrand.Belmerex)]
        [InlineData(Password, EnumBrand.BelmerexMedical)]
        public void Restore_IsRefused_WithAWrongPasswordOrAnotherBrandsBackup(string password, EnumBrand appBrand)
        {
            var local = Resolve<LocalHandler>();
            Assert.True(local.Backup(Password, "backup.db"));
            _customers.DeleteCustomer("Kept");
            // AppData.ApplicationBrand is static; the old value goes back in finally, so a failing
            // assert doesn't leave it set for later tests.
            var brand = AppData.ApplicationBrand;
            AppData.ApplicationBrand = appBrand;

            try
            {
                Assert.False(local.Restore(password, "backup.db"));
            }
            finally
            {
                AppData.ApplicationBrand = brand;
            }
            // After the refused restore the customer stays deleted, and saving a new customer
            // still works, so the app's own database is still open.
            Assert.Null(_customers.GetCustomer("Kept"));
            _customers.SaveCustomer(new Customer { CustomerId = "New", LastName = "New" }, true);
            Assert.Equal("New", _customers.GetCustomer("New").LastName);
        }

        [Fact]
        public void DropboxBackup_IsListedInItsFolder_AndDeleteRemovesIt()
        {
            var dropbox = Resolve<DropboxHandler>();
            // The path where the handler's file is expected inside the test Dropbox folder.
            var file = Path.Combine(_home, "dropbox", "Backup-Fit2Go", "backup.db");

            var signedIn = new ManualResetEventSlim();
            // Subscribed before IsConnected, so the completion can't be missed.
            dropbox.DropBoxAuthenticationCompleted += signedIn.Set;

            // The first call reports not connected, and the sign-in then completes through the
            // event; the wait is capped at 30 seconds.
            Assert.False(dropbox.IsConnected(AndroidHost.TopActivity));
            Assert.True(signedIn.Wait(TimeSpan.FromSeconds(30)));
            Assert.True(dropbox.IsConnected(AndroidHost.TopActivity));
            // The handler's calls return tasks, and .Result blocks the test until each one
            // finishes.
            Assert.True(dropbox.Backup(Password, "backup.db").Result);
            Assert.Equal("backup.db", Assert.Single(dropbox.ListAllBackups().Result).FileName);
            Assert.True(File.Exists(file));
            Assert.True(dropbox.Delete("backup.db").Result);

            Assert.Empty(dropbox.ListAllBackups().Result);
            Assert.False(File.Exists(file));
        }

        [Fact]
        public void GoogleDriveBackup_IsListed_RestoredAndDeleted()
        {
            var drive = Resolve<CloudHandler>();

            var signedIn = new ManualResetEventSlim();
            drive.GoogleDriveAuthenticationCompleted += signedIn.Set;

            Assert.False(drive.IsConnected().Result);
            drive.ConnectToGoogleDrive(AndroidHost.TopActivity);
            Assert.True(signedIn.Wait(TimeSpan.FromSeconds(30)));
            Assert.True(drive.IsConnected().Result);
            Assert.True(drive.Backup(Password, "backup.db").Result);
            var listed = Assert.Single(drive.ListAllBackups().Result);
            _customers.DeleteCustomer("Kept");
            // Google Drive restore and delete need the file id from the listing as well as the
            // name.
            Assert.True(drive.Restore(Password, listed.FileName, listed.FileId).Result);
            Assert.Equal("Kept", _customers.GetCustomer("Kept").LastName);
            Assert.True(drive.Delete(listed.FileName, listed.FileId).Result);

            Assert.Equal("backup.db", listed.FileName);
            Assert.Empty(drive.ListAllBackups().Result);
        }

        private static T Resolve<T>()
        {
            // Resolves from the static container that the app's start built.
            return AutofacContainer.IoCContainer.Resolve<T>();
        }
    }
}
