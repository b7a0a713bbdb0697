/*
 * Passes administrative requests straight to the shared FoundationDatabase. Reconnecting also
 * resets the configuration manager, so its settings come from the reopened connection.
 */
using Foundation.Core.BusinessLayer.DBManager;

namespace Foundation.Core.DataAccessLayer.DbAdmin
{
    public class FoundationDbAdmin : IFoundationDbAdmin
    {
        private readonly FoundationDatabase _database;
        private readonly IFoundationConfigurationManager _configurationManager;

        public FoundationDbAdmin(FoundationDatabase database, IFoundationConfigurationManager configurationManager)
        {
            _database = database;
            _configurationManager = configurationManager;
        }

        public void DisconnectDb()
        {
            _database.Disconnect();
        }

        public void ReconnectDb()
        {
            _database.Connect();
            // This runs only after Connect has succeeded; if opening throws, the configuration
            // manager is left as it was.
            _configurationManager.Reset();
        }

        public int RekeyDb(string currentPassword, string newPassword)
        {
            return _database.ReKey(currentPassword, newPassword);
        }
    }
}
