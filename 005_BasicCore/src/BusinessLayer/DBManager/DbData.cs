using SQLite;

namespace Basic.Core.BusinessLayer.DBManager
{
    /// <summary>
    /// Where the app's database lives: the shared connection, its file, its password and the backup folders.
    /// </summary>
    public static class DbData
    {
        /// <summary>
        /// The connection BasicDatabase opened, shared by all repositories.
        /// </summary>
        public static SQLiteConnection SqLiteConnection { get; set; }

        /// <summary>
        /// The password the app's database file is encrypted with.
        /// </summary>
        public static string AppDbPassword { get; set; }

        /// <summary>
        /// The path of the app's database file.
        /// </summary>
        public static string DbMainPath { get; set; }

        /// <summary>
        /// The folder backups are written to.
        /// </summary>
        public static string DbBackupDirectory { get; set; }

        /// <summary>
        /// The folder a backup is prepared in (copied and re-keyed) and a restore is read from.
        /// </summary>
        public static string DbSecondaryBackupDirectory { get; set; }
    }
}
