using Android.Content;
using Basic.Core.BusinessLayer.DBManager;
using MobileFitting.Droid;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Basic.Droid.ApplicationLayer.BackupRestore
{
    /// <summary>
    /// Backs up and restores the database as files in the local backup directory, with
    /// CommonHandler doing prep and cleanup around each copy.
    /// </summary>
    public class LocalHandler
    {
        #region Fields

        private readonly CommonHandler _commonHandler;
        //used preference name local-prefs to keep the settings different from dropbox
        private readonly string PreferencesName = "local-prefs";
        private readonly ISharedPreferences _prefs;
        /// <summary>
        /// Last path segment of DbMainPath, e.g. "a/b/main.db" gives "main.db"; used as the file
        /// name in the secondary directory.
        /// </summary>
        private readonly string _sourceFileName = DbData.DbMainPath.Split('/').Last();

        #endregion Fields

        #region Constructor

        public LocalHandler(CommonHandler commonHandler)
        {
            _commonHandler = commonHandler;
            // A preferences file of its own keeps the local last-backup date apart from other
            // storages.
            _prefs = MFApplication.AppInstance.GetSharedPreferences(PreferencesName, FileCreationMode.Private);
        }

        #endregion Constructor

        #region Local

        /// <summary>
        /// Determines whether [is backup already exists] [the specified selected file name].
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns></returns>
        public bool IsBackupAlreadyExists(string fileName)
        {
            try
            {
                // Any path error, such as invalid characters, reports false instead of throwing.
                return File.Exists(Path.Combine(DbData.DbBackupDirectory, fileName));
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Lists all backups.
        /// </summary>
        /// <returns></returns>
        public List<BackupInfo> ListAllBackups()
        {
            var backupFiles = new List<BackupInfo>();
            // Exceptions from GetFiles, such as a missing directory, reach the caller.
            var backups = Directory.GetFiles(DbData.DbBackupDirectory);
            foreach (var item in backups)
            {
                var name = Path.GetFileName(item);
                // Local files have no separate id, so FileId is the file name.
                backupFiles.Add(new BackupInfo
                {
                    FileName = name,
                    FileId = name,
                    ModifiedDate = File.GetLastWriteTime(Path.Combine(DbData.DbBackupDirectory, item)).ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture)
                });
            }
            return backupFiles;
        }

        /// <summary>
        /// Backups the database into the specified file name.
        /// </summary>
        /// <param name="password">The password.</param>
        /// <param name="fileName">Name of the backup file.</param>
        /// <returns>is backup done</returns>
        public bool Backup(string password, string fileName)
        {
            try
            {
                // The copy below reads from the secondary directory, so it runs only after prep
                // succeeds; PostBackupPrep runs on every exit.
                var preBackupPrepResult = _commonHandler.PreBackupPrep(password);
                if (!preBackupPrepResult)
                {
                    _commonHandler.PostBackupPrep();
                    return false;
                }
                // Internal storage path
                // root folder + // path
                File.Copy(Path.Combine(DbData.DbSecondaryBackupDirectory, _sourceFileName),
                    Path.Combine(DbData.DbBackupDirectory, fileName), true);
                _commonHandler.PostBackupPrep();
                // The last-backup date is stored only after a successful copy.
                StoreModifiedDate(DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture));
                return true;
            }
            catch (Exception)
            {
                _commonHandler.PostBackupPrep();
                return false;
            }
        }

        /// <summary>
        /// Restores the specified selected file name of the backup file.
        /// </summary>
        /// <param name="password">password to open up the encrypted db</param>
        /// <param name="fileName">file to be restored.</param>
        /// <returns>is restore done</returns>
        public bool Restore(string password, string fileName)
        {
            try
            {
                // The backup is copied into the secondary directory before the password check; the
                // main database is overwritten only if that check passes.
                _commonHandler.PreRestorePrep();
                File.Copy(Path.Combine(DbData.DbBackupDirectory, fileName),
                        Path.Combine(DbData.DbSecondaryBackupDirectory, _sourceFileName), true);
                var preRestorePrepResult = _commonHandler.PreRestorePrep(password);
                if (!preRestorePrepResult)
                {
                    _commonHandler.PostRestorePrep(false);
                    return false;
                }
                File.Copy(Path.Combine(DbData.DbSecondaryBackupDirectory, _sourceFileName), DbData.DbMainPath, true);
                // PostRestorePrep gets true only after the main database was replaced; every
                // failure passes false.
                _commonHandler.PostRestorePrep(true);
                return true;
            }
            catch (Exception)
            {
                _commonHandler.PostRestorePrep(false);
                return false;
            }
        }

        /// <summary>
        /// Deletes the specified backup file.
        /// </summary>
        /// <param name="fileName">Name of the file to be deleted.</param>
        public bool DeleteBackup(string fileName)
        {
            try
            {
                // File.Delete does not throw for a missing file, so that case also returns true.
                File.Delete(Path.Combine(DbData.DbBackupDirectory, fileName));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void StoreModifiedDate(string date)
        {
            var prefsEdit = _prefs.Edit();
            prefsEdit.PutString("ModifiedDate", date);
            prefsEdit.Apply();
        }

        public string GetLastBackupDate()
        {
            // Empty until a local backup has succeeded.
            return _prefs.GetString("ModifiedDate", string.Empty);
        }

        #endregion Local
    }
}
