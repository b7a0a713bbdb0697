using System;
using System.Runtime.CompilerServices;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.DataStructures;
using SQLite;

namespace Foundation.Core.DataAccessLayer
{
    /// <summary>
    /// The connection to the encrypted app database at AppData.DbPath, opened with AppData.DbPassword.
    /// </summary>
    public class FoundationDatabase
    {
        #region Constructors

        static FoundationDatabase()
        {
            // SQLiteConnection's static constructor sets sqlite-net's plain provider; after it has run,
            // the SQLite3MC bundle switches to the encrypting one.
            RuntimeHelpers.RunClassConstructor(typeof(SQLiteConnection).TypeHandle);
            SQLitePCL.Batteries_V2.Init();
        }

        #endregion

        #region Properties

        public SQLiteConnection Connection { get; private set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Opens the database; throws if the file is not a database or the password is wrong.
        /// </summary>
        public void Connect()
        {
            var connection = new SQLiteConnection(AppData.DbPath,
                SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create | SQLiteOpenFlags.FullMutex | SQLiteOpenFlags.SharedCache,
                false);
            try
            {
                connection.ExecuteScalar<string>(string.Format("PRAGMA key = '{0}';", EscapeSqlLiteral(AppData.DbPassword)));
                connection.CreateTable<FoundationConfiguration>();
            }
            catch (Exception)
            {
                connection.Close();
                throw;
            }

            Connection = connection;
        }

        public void Disconnect()
        {
            Connection?.Close();
            Connection = null;
        }

        /// <summary>
        /// Changes the password of the open database; returns 0 when done.
        /// </summary>
        public int ReKey(string currentPassword, string newPassword)
        {
            Connection.ExecuteScalar<string>(string.Format("PRAGMA key = '{0}';", EscapeSqlLiteral(currentPassword)));
            return "ok" == Connection.ExecuteScalar<string>(string.Format("PRAGMA rekey = '{0}';", EscapeSqlLiteral(newPassword))) ? 0 : 1;
        }

        #endregion

        #region Private Methods

        private static string EscapeSqlLiteral(string value)
        {
            return (value ?? string.Empty).Replace("'", "''");
        }

        #endregion
    }
}
