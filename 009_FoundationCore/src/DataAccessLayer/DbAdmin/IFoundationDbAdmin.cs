namespace Foundation.Core.DataAccessLayer.DbAdmin
{
    /// <summary>
    /// Closes, reopens and re-keys the Foundation's connection to the app database (backup and restore).
    /// </summary>
    public interface IFoundationDbAdmin
    {
        void DisconnectDb();

        /// <summary>
        /// Opens AppData.DbPath with AppData.DbPassword again and reloads the settings from it.
        /// </summary>
        void ReconnectDb();

        int RekeyDb(string currentPassword, string newPassword);
    }
}
