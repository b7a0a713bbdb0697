/*
 * Repeats the app's backup preparation and checks the result. The database file is copied while
 * disconnected, the app is reconnected to the copy, and the copy is rekeyed to a backup password.
 * The copy must then be encrypted and open only with that password.
 */
using System;
using System.IO;
using System.Text;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Core.DataAccessLayer.DbAdmin;
using Basic.Core.DataLayer;
using Foundation.Core.BusinessLayer.Configuration;
using Xunit;

namespace Basic.Tests.BasicCore
{
    [Collection("Global")]
    public class DbAdminTests
    {
        [Fact]
        public void BackupPrep_GivesACopyThatOpensOnlyWithTheBackupPassword()
        {
            using (var db = new BasicCoreDb())
            {
                db.Resolve<ICustomerDataManager>().SaveCustomer(new Customer { CustomerId = "Kept", LastName = "Kept" }, true);
                var dbAdmin = db.Resolve<IDbAdmin>();

                // The steps of the app's backup preparation (006 CommonHandler.PreBackupPrep).
                var copy = Path.Combine(DbData.DbSecondaryBackupDirectory, "BASIC_DB.db");
                Directory.CreateDirectory(DbData.DbSecondaryBackupDirectory);
                // The connection is closed before copying, so the file is not in use while
                // `File.Copy` reads it.
                dbAdmin.DisconnectDb();
                File.Copy(AppData.DbPath, copy, true);
                // From here on, reconnect and rekey act on the copy; the original file is left
                // alone.
                AppData.DbPath = copy;
                dbAdmin.ReconnectDb();
                dbAdmin.RekeyDb(DbData.AppDbPassword, "backup password");
                dbAdmin.DisconnectDb();

                // An unencrypted SQLite file begins with the 15-byte header "SQLite format 3". A
                // different start shows the copy is encrypted.
                Assert.NotEqual("SQLite format 3", Encoding.ASCII.GetString(File.ReadAllBytes(copy), 0, 15));
                // With the password in use before the rekey, opening the copy fails.
                Assert.ThrowsAny<SQLite.SQLiteException>(() => BasicDatabase.Instance.Connect());
                AppData.DbPassword = "backup password";
                BasicDatabase.Instance.Connect();
                // After connecting with the backup password, the customer saved before the copy is
                // still there.
                Assert.Equal("Kept", db.Resolve<ICustomerDataManager>().GetCustomer("Kept").LastName);
            }
        }
    }
}
