/*
 * Routes a database upgrade to the right chain of versioned updaters. Update reads the stored
 * version from the configuration manager and returns true when none is stored. Otherwise it
 * chooses the chain by the target version passed in. Chains call the updaters in ascending order
 * joined by &&, so a failure stops the later ones, and each updater receives the stored version to
 * decide whether it applies. An unlisted target version leaves result at its initial true.
 */
using Basic.Core.DataAccessLayer;
using Basic.Core.BusinessLayer.DBManager;

namespace Basic.Core.BusinessLayer.DBUpdater
{
    public class DbUpdaterFacade
    {
        private readonly DbUpdater110 _updater110;
        private readonly DbUpdater200 _updater200;
        private readonly DbUpdater300 _updater300;
        private readonly DbUpdater303 _updater303;
        private readonly DbUpdater310 _updater310;
        private readonly DbUpdater320 _updater320;
        private readonly IConfigurationManager _configurationManager;

        public DbUpdaterFacade(DbUpdater110 updater110, DbUpdater200 updater200, DbUpdater300 updater300, DbUpdater303 updater303, DbUpdater310 updater310, DbUpdater320 updater320, IConfigurationManager configurationManager)
        {
            _updater110 = updater110;
            _updater200 = updater200;
            _updater300 = updater300;
            _updater303 = updater303;
            _updater310 = updater310;
            _updater320 = updater320;
            _configurationManager = configurationManager;
        }

        /// <summary>
        /// dbVersion is the target version; the stored version read below is what every updater
        /// receives.
        /// </summary>
        public bool Update(string dbVersion)
        {
            var result = true;
            var previousDbVersion = _configurationManager.GetDbVersion();
            if (string.IsNullOrEmpty(previousDbVersion))
            {
                return true;
            }

            switch (dbVersion)
            {
                case "1.1.0":
                    result = _updater110.Update(previousDbVersion);
                    break;
                case "2.0.0":
                    result = _updater110.Update(previousDbVersion) && _updater200.Update(previousDbVersion);
                    break;
                case "3.0.0":
                case "3.0.1":   
                    // A database already at exactly "3.0.0" is left as it is for both targets; any
                    // other stored version runs the 1.1.0, 2.0.0 and 3.0.0 updaters.
                    if (previousDbVersion != "3.0.0")
                    {
                        result = _updater110.Update(previousDbVersion) && _updater200.Update(previousDbVersion) &&
                                 _updater300.Update(previousDbVersion);
                    }
                    break;

                case "3.0.3":
                    // A stored 3.0.2 gets only the 3.0.3 migration; the break inside the if skips
                    // the older chain below.
                    if (previousDbVersion == "3.0.2")
                    {
                        result = _updater303.Update(previousDbVersion);
                        break;
                    }

                    result = _updater110.Update(previousDbVersion) && _updater200.Update(previousDbVersion) &&
                             _updater300.Update(previousDbVersion); 
                    break;

                case "3.0.4":
                    // There is more then one previous version that 3.0.4 needs to be updated from. 
                    // 3.0.2 is also mapped as 3.0.4 instead of 3.0.3 even though it has a lower db-version nr.
                    if (previousDbVersion == "3.0.2")
                    {
                        result = _updater303.Update(previousDbVersion);
                    }
                    else if (!string.IsNullOrEmpty(previousDbVersion) && (previousDbVersion.Substring(0, 1) != "3"))
                    {
                        // Reached only for stored versions that do not start with "3"; a 3.x
                        // version other than 3.0.2 runs nothing and returns true.
                        result = _updater110.Update(previousDbVersion) && _updater200.Update(previousDbVersion) &&
                             _updater300.Update(previousDbVersion); 
                    }
                    break;
                case "3.1.0":
                    // Full chain: the 3.0.3 updater acts only when the stored version is exactly
                    // "3.0.2", and the 3.1.0 updater only below 3.1.0. Example: stored "3.0.2"
                    // runs the 3.0.3 migration and then, if the chain is still true, the 3.1.0
                    // rename.
                    result = _updater110.Update(previousDbVersion) && _updater200.Update(previousDbVersion) &&
                             _updater300.Update(previousDbVersion) && _updater303.Update(previousDbVersion) && _updater310.Update(previousDbVersion);
                    break;
                case "3.2.0":
                    result = _updater110.Update(previousDbVersion) && _updater200.Update(previousDbVersion) &&
                             _updater300.Update(previousDbVersion) && _updater303.Update(previousDbVersion) && _updater310.Update(previousDbVersion) && _updater320.Update(previousDbVersion);
                    break;
            }

            return result;
        }
    }
}
