/*
 * Sets the terms-and-conditions flag through the configuration manager when the stored database
 * version is below 2.0.0. Equal or newer versions return true without any change.
 */
using System;
using Basic.Core.DataAccessLayer;
using Basic.Core.BusinessLayer.DBManager;

namespace Basic.Core.BusinessLayer.DBUpdater
{
    public class DbUpdater200 : IDbUpdater
    {
        private readonly IConfigurationManager _configurationManager;

        public DbUpdater200(IConfigurationManager configurationManager)
        {
            _configurationManager = configurationManager;
        }

        public bool Update(string previousDbVersion)
        {
            var previousVersion = new Version(previousDbVersion);
            var version200 = new Version("2.0.0");

            if (previousVersion.CompareTo(version200) >= 0)
            {
                return true;
            }

            return UpdateConfigurationTable();
        }

        private bool UpdateConfigurationTable()
        {
            // The manager returns a numeric result; zero is read as a failed write and makes
            // Update return false.
            var result = _configurationManager.SetTermsAndConditionsFlag(true);
            return result != 0;
        }
    }
}
