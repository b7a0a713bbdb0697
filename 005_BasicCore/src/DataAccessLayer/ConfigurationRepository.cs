/*
 * Reads and writes configuration records through IConfigurationRepository, passing every call to
 * the shared BasicDatabase.Instance. GetConfigurations copies its result into a list. The other
 * methods return the database result unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using Basic.Core.DataLayer;

namespace Basic.Core.DataAccessLayer
{
    public class ConfigurationRepository : IConfigurationRepository
    {
        #region Constructor

        public ConfigurationRepository()
        {            
        }

        #endregion

        #region Implemented Methods

        public IList<BusinessLayer.DataStructures.Configuration> GetConfigurations()
        {            
            return BasicDatabase.Instance.GetConfigurations().ToList();
        }

        public BusinessLayer.DataStructures.Configuration GetConfiguration(int id)
        {
            return BasicDatabase.Instance.GetConfiguration(id);
        }

        public int SaveConfiguration(BusinessLayer.DataStructures.Configuration record, bool defaultRecord = false)
        {
            // Both branches pass the same value that defaultRecord holds, so the default false
            // saves the record as an ordinary configuration.
            return !defaultRecord ? BasicDatabase.Instance.SaveConfiguration(record, false) : BasicDatabase.Instance.SaveConfiguration(record,true);
        }

        public int UpdateConfiguration(IEnumerable<BusinessLayer.DataStructures.Configuration> configurations)
        {
            return BasicDatabase.Instance.UpdateConfiguration(configurations);
        }

        #endregion
    }
}
