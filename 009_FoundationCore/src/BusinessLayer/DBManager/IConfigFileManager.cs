using Foundation.Core.BusinessLayer.DataStructures;

namespace Foundation.Core.BusinessLayer.DBManager
{
    /// <summary>
    /// Keeps the configuration file of the paired hearing instruments.
    /// </summary>
    public interface IConfigFileManager
    {
        ConfigFile GetConfigFile();

        void SaveConfigFile(ConfigFile configFile);

        void DeleteConfigFile();
    }
}
