/*
 * Stores the chosen screen size in the first configuration record from the repository, and loads
 * the records fresh on each get and set.
 */
using Basic.Core.DataAccessLayer;

namespace Basic.Core.BusinessLayer.DBManager
{
    /// <summary>
    /// Keeps the customer screen settings in the app's configuration record.
    /// </summary>
    public sealed class CustomerSettingManager : ICustomerSettingManager
    {
        private readonly IConfigurationRepository _configurationRepository;

        public CustomerSettingManager(IConfigurationRepository configurationRepository)
        {
            _configurationRepository = configurationRepository;
        }

        public string ScreenSize
        {
            get
            {
                var configurations = _configurationRepository.GetConfigurations();
                // With no configuration record, the getter returns null.
                return configurations.Count > 0 ? configurations[0].ScreenSize : null;
            }
            set
            {
                var configurations = _configurationRepository.GetConfigurations();
                if (configurations.Count == 0)
                {
                    // With no record, the value is dropped rather than a record being created, so
                    // a later get still returns null.
                    return;
                }
                configurations[0].ScreenSize = value;
                _configurationRepository.SaveConfiguration(configurations[0], false);
            }
        }
    }
}
