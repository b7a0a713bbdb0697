/*
 * Declares a lookup that returns the cluster data manager for a given HiCategory.
 */
using MobileFitting.Core.BusinessLayer.DataStructures.HiData;

namespace Basic.Core.BusinessLayer.DBManager
{
    public interface IClusterFactory
    {
        IClusterDataManager GetClusterFactoryInstance(HiCategory category);
    }
}
