/*
 * Moves the app's encrypted database between its main path and a copy in the secondary backup
 * directory, rekeying the copy between the app password and a user password. AppData.DbPath
 * decides which file IDbAdmin connects to, so each switch disconnects, changes the path, then
 * reconnects. A backup runs PreBackupPrep and then PostBackupPrep. A restore runs
 * PreRestorePrep(), then PreRestorePrep(password), then PostRestorePrep. Both Post steps point the
 * connection back at the main database and delete the copy.
 */
using Basic.Core.BusinessLayer.DBManager;
using Basic.Core.DataAccessLayer.DbAdmin;
using Foundation.Core.BusinessLayer.Configuration;
using System;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Basic.Droid.ApplicationLayer.BackupRestore
{
    public class CommonHandler
    {

        /// <summary>
        /// Computed once, when the class is first used, so DbData.DbMainPath must be set before
        /// that.
        /// </summary>
        static readonly string SourceFileName = DbData.DbMainPath.Split('/').Last();
        private readonly IDbAdmin _dbAdmin;

        public CommonHandler(IDbAdmin dbAdmin)
        {
            _dbAdmin = dbAdmin;
        }

        /// <summary>
        /// Errors are ignored here, so a directory that cannot be created surfaces later as a
        /// failing file operation.
        /// </summary>
        public void CreateBackupDirectory()
        {
            try
            {
                if (!Directory.Exists(DbData.DbBackupDirectory))
                {
                    Directory.CreateDirectory(DbData.DbBackupDirectory);
                }
            }
            catch (Exception)
            {

            }
        }

        public void CreateSecondaryBackupDirectory()
        {
            try
            {
                if (!Directory.Exists(DbData.DbSecondaryBackupDirectory))
                {
                    Directory.CreateDirectory(DbData.DbSecondaryBackupDirectory);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// File.Delete does nothing when the file is absent, so false means the delete itself
        /// threw.
        /// </summary>
        public bool DeleteSecondaryBackup()
        {
            try
            {
                File.Delete(Path.Combine(DbData.DbSecondaryBackupDirectory, SourceFileName));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns false without touching the connection when the current database file is missing.
        /// Otherwise the connection is switched to a fresh copy and only that copy is rekeyed from
        /// the app password to the given one. It stays open until PostBackupPrep.
        /// </summary>
        public bool PreBackupPrep(string password)
        {
            if (!File.Exists(AppData.DbPath))
            {
                return false;
            }

            CreateBackupDirectory();

            _dbAdmin.DisconnectDb();

            CreateSecondaryBackupDirectory();
            File.Copy(AppData.DbPath, Path.Combine(DbData.DbSecondaryBackupDirectory, SourceFileName), true);

            AppData.DbPath = Path.Combine(DbData.DbSecondaryBackupDirectory, SourceFileName);
            _dbAdmin.ReconnectDb();

            _dbAdmin.RekeyDb(DbData.AppDbPassword, password);


            return true;
        }

        public void PostBackupPrep()
        {
            _dbAdmin.DisconnectDb();
            AppData.DbPath = DbData.DbMainPath;
            _dbAdmin.ReconnectDb();
            DeleteSecondaryBackup();
        }

        public void PreRestorePrep()
        {
            CreateSecondaryBackupDirectory();
        }

        /// <summary>
        /// An empty password means the backup is expected to still carry the app password.
        /// </summary>
        public bool PreRestorePrep(string password)
        {
            if (string.IsNullOrEmpty(password))
            {
                password = DbData.AppDbPassword;
            }

            _dbAdmin.DisconnectDb();
            AppData.DbPath = Path.Combine(DbData.DbSecondaryBackupDirectory, SourceFileName);
            // The copy is opened with this key, so a wrong password makes ReconnectDb throw and
            // the method returns false. AppData then points at the copy until PostRestorePrep
            // runs.
            AppData.DbPassword = password;

            try
            {
                _dbAdmin.ReconnectDb();
            }
            catch (Exception)
            {
                return false;
            }

            // Both branches leave brand equal to AppData.ApplicationBrand.
            EnumBrand brand = EnumBrand.JBL;
            if (AppData.ApplicationBrand == EnumBrand.AKGCustom)
            {
                brand = EnumBrand.AKGCustom;
            }
            else
            {
                brand = AppData.ApplicationBrand;
            }
            // A copy that does not match the brand is rejected, and the connection to it is
            // closed.
            if (!_dbAdmin.ValidateBrand(brand))
            {
                _dbAdmin.DisconnectDb();
                return false;
            }

            // Rekeys the copy to the app password so it can replace the main file.
            _dbAdmin.RekeyDb(password, DbData.AppDbPassword);
            return true;
        }

        /// <summary>
        /// Pass true only while the connection is still open on the copy. The failure paths leave
        /// it already closed.
        /// </summary>
        public void PostRestorePrep(bool isCompatible = false)
        {
            if (isCompatible)
            {
                _dbAdmin.DisconnectDb();
            }
            AppData.DbPath = DbData.DbMainPath;
            AppData.DbPassword = DbData.AppDbPassword;
            _dbAdmin.ReconnectDb();
            DeleteSecondaryBackup();
        }

        /// <summary>
        /// Parses with the invariant culture and returns an empty string when parsing fails. The
        /// output separators follow the current culture.
        /// </summary>
        public string DateTimeFormatter(string dateTime)
        {
            string modifiedDateTime = string.Empty;
            try
            {
                modifiedDateTime = DateTime.Parse(dateTime, CultureInfo.InvariantCulture).ToString("dd/MM/yyyy HH:mm:ss");
            }
            catch (Exception)
            {

            }
            return modifiedDateTime;
        }
    }
}
