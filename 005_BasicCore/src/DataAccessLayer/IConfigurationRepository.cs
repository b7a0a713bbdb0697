/*
 * Declares access to Configuration records: list them, fetch one by int id, save one record, or
 * update many at once.
 */
using Basic.Core.BusinessLayer.DataStructures;
using MobileFitting.Core.BusinessLayer.Configuration;
using System.Collections.Generic;
using Configuration = Basic.Core.BusinessLayer.DataStructures.Configuration;

namespace Basic.Core.DataAccessLayer
{
    public interface IConfigurationRepository
    {
        IList<Configuration> GetConfigurations();

        Configuration GetConfiguration(int id);

        /// <summary>
        /// The defaultRecord flag is false unless it is passed.
        /// </summary>
        int SaveConfiguration(Configuration record, bool defaultRecord = false);

        int UpdateConfiguration(IEnumerable<Configuration> configurations);
    }
}
