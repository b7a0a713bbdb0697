using Basic.Core.BusinessLayer.DataStructures;
using MobileFitting.Core.BusinessLayer.DataStructures.HiData;

namespace Basic.Core.DataAccessLayer
{
    public interface IClusterDataRepository
    {
        int SaveClusterData(Cluster record);
        int SaveFunAndFastClusterData(FunAndFastCluster record);
        FunAndFastCluster GetFunAndFastClusterData(Audiogram audiogram, HiDataDto hiDataDto);
    }
}
