/*
 * Keeps the configuration file as a single SQLite row under the fixed key 1. Its program list is
 * not part of that row, so each read rebuilds the list from the program manager. The table is
 * created in the constructor, so a read works before anything is saved: it returns null until the
 * first save.
 */
using Foundation.Core.BusinessLayer.DataStructures;
using Foundation.Core.DataAccessLayer;

namespace Foundation.Core.BusinessLayer.DBManager
{
    /// <summary>
    /// Keeps the one configuration file of the paired hearing instruments in the app database; its programs are
    /// read back from the program table.
    /// </summary>
    public class ConfigFileManager : IConfigFileManager
    {
        /// <summary>
        /// Every save uses this key, so saving again replaces the row instead of adding one.
        /// </summary>
        private const int ConfigFileId = 1;
        private readonly FoundationDatabase _database;
        private readonly IProgramManager _programManager;

        public ConfigFileManager(FoundationDatabase database, IProgramManager programManager)
        {
            _database = database;
            _programManager = programManager;
            _database.Connection.CreateTable<ConfigFile>();
        }

        public ConfigFile GetConfigFile()
        {
            ConfigFile configFile = _database.Connection.Find<ConfigFile>(ConfigFileId);
            if (configFile != null)
            {
                // Only a found row gets its programs; a missing file stays null and the program
                // table is not read.
                configFile.ProgramList.AddRange(_programManager.GetPrograms());
            }
            return configFile;
        }

        public void SaveConfigFile(ConfigFile configFile)
        {
            // The caller's object is changed in place: its Id becomes 1 before the write.
            configFile.Id = ConfigFileId;
            _database.Connection.InsertOrReplace(configFile);
        }

        public void DeleteConfigFile()
        {
            // Only ConfigFile rows are removed. The program rows stay until
            // IProgramManager.DeleteAllPrograms is called.
            _database.Connection.DeleteAll<ConfigFile>();
        }
    }
}
