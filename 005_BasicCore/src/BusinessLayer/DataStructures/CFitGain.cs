/*
 * Declares the mold kinds and six clusters, each numbered from zero in declaration order.
 */
namespace Basic.Core.BusinessLayer.DataStructures
{
    public enum CFitMold
    {
        Mold = 0,
        Tip,
        Sleeve
    }

    public enum CFitCluster
    {
        Cluster1 = 0,
        Cluster2,
        Cluster3,
        Cluster4,
        Cluster5,
        Cluster6
    }
}
