using Basic.Core.BusinessLayer.DataStructures;
using Foundation.Core.PlatformInterfaces;
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.Logger;
using FoundationUI.Core.BusinessLayer.Configuration;
using System.Collections.Generic;
using Configuration = Basic.Core.BusinessLayer.DataStructures.Configuration;

namespace Basic.Core.DataAccessLayer
{
    public interface IConfigurationRepository
    {
        IList<Configuration> GetConfigurations();

        Configuration GetConfiguration(int id);

        int SaveConfiguration(Configuration record, bool defaultRecord = false);

        int UpdateConfiguration(IEnumerable<Configuration> configurations);
    }
}
