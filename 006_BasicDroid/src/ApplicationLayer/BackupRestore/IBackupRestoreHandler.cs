using System.Collections.Generic;
using System.Threading.Tasks;

namespace Basic.Droid.ApplicationLayer.BackupRestore
{
    /// <summary>
    /// Operation requested on a backup; Others covers anything besides backup, restore and delete.
    /// </summary>
    public enum StorageAction
    {
        Backup,
        Restore,
        Delete,
        Others
    }

    /// <summary>
    /// Where backups are kept. Local uses the device backup directory; Googledrive and Dropbox are
    /// cloud stores.
    /// </summary>
    public enum Storage
    {
        Local,
        Googledrive,
        Dropbox,
        Others
    }

    /// <summary>
    /// Backup restore interface
    /// </summary>
    public interface IBackupRestoreHandler
    {

        /// <summary>
        /// Deletes the specified source file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="fileId">id of the file.</param>
        Task<bool> Delete(string fileName, string fileId = null);

        /// <summary>
        /// Lists all backups.
        /// </summary>
        /// <returns></returns>
        Task<List<BackupInfo>> ListAllBackups();

        /// <summary>
        /// Backups the specified source file name.
        /// </summary>
        /// <param name="password">The password.</param>
        /// <param name="fileName">The file name of the destination file.</param>
        Task<bool> Backup(string password, string fileName);

        /// <summary>
        /// Restores the specified selected file name.
        /// </summary>
        /// <param name="password">The password.</param>
        /// <param name="fileName">Name of the file name.</param>
        /// <param name="fileId">id of the file.</param>
        /// <returns></returns>
        Task<bool> Restore(string password, string fileName, string fileId = null);

        /// <summary>
        /// Gets the last backup date.
        /// </summary>
        /// <returns>gets the last date of the backup</returns>
        string GetLastBackupDate();
    }
}
