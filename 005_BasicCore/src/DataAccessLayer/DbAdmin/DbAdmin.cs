/*
 * Wraps two databases behind IDbAdmin: the foundation database reached through IFoundationDbAdmin
 * and the shared BasicDatabase instance. Disconnect and reconnect handle the foundation side first
 * in both directions. Rekeying touches only BasicDatabase, and brand validation compares against
 * the brand held by the foundation configuration.
 */
#region "Namespaces"

using Basic.Core.BusinessLayer.DBManager;
using Basic.Core.DataLayer;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.DBManager;
using Foundation.Core.DataAccessLayer.DbAdmin;

#endregion "Namespaces"

namespace Basic.Core.DataAccessLayer.DbAdmin
{
    #region "Public Class : DbAdmin"

    /// <summary>
    /// This class provides access to the MF.Core DB.
    /// </summary>
    public class DbAdmin : IDbAdmin
    {
        #region "Members"

        /// <summary>
        /// Reset after reconnecting; not used otherwise.
        /// </summary>
        private readonly IConfigurationManager _configurationManager;
        private readonly IFoundationConfigurationManager _foundationConfigurationManager;
        /// <summary>
        /// Handles the foundation side of disconnect and reconnect, always called before the
        /// matching BasicDatabase step.
        /// </summary>
        private readonly IFoundationDbAdmin _foundationDbAdmin;

        #endregion "Members"

        #region "Constructors"

        /// <summary>
        /// Public DbAdmin constructor.
        /// </summary>
        public DbAdmin(IConfigurationManager configurationManager, IFoundationConfigurationManager foundationConfigurationManager, IFoundationDbAdmin foundationDbAdmin)
        {
            _configurationManager = configurationManager;
            _foundationConfigurationManager = foundationConfigurationManager;
            _foundationDbAdmin = foundationDbAdmin;
        }

        #endregion "Constructors"

        #region "Public methods"

        /// <summary>
        /// Method to diconnect db
        /// </summary>
        public void DisconnectDb()
        {
            // Foundation side first, then the BasicDatabase singleton that the repositories in
            // this layer reach through Instance.
            _foundationDbAdmin.DisconnectDb();
            BasicDatabase.Instance.Disconnect();
        }

        /// <summary>
        /// Method to reconnect db
        /// </summary>
        public void ReconnectDb()
        {
            // Order is foundation, then BasicDatabase, then the configuration reset, which runs
            // only once both are connected again.
            _foundationDbAdmin.ReconnectDb();

            BasicDatabase.Instance.Connect();
            _configurationManager.Reset();
        }

        /// <summary>
        /// Method to rekey db
        /// </summary>
        /// <param name="currentPassword"></param>
        /// <param name="newPassword"></param>
        /// <returns></returns>
        public int RekeyDb(string currentPassword, string newPassword)
        {
            // Only BasicDatabase is rekeyed; the int from ReKeyDatabase is returned unchanged.
            return BasicDatabase.Instance.ReKeyDatabase(currentPassword, newPassword);
        }

        /// <summary>
        /// Method to validate brand
        /// </summary>
        /// <param name="existingBrand"></param>
        /// <returns></returns>
        public bool ValidateBrand(EnumBrand existingBrand)
        {
            // True only when the given brand equals the configured AppBrand.
            var brand = _foundationConfigurationManager.AppBrand;
            return existingBrand == brand;
        }

        #endregion "Public methods"
    }

    #endregion "Public Class : DbAdmin"
}
