namespace Basic.Core.BusinessLayer.DataStructures
{
    /// <summary>
    /// The sound profile of a "HiSettings" payload: cluster 0..5 (CFitCluster) and the best VC.
    /// </summary>
    public class ClusterFit
    {
        public int cluster { get; set; }

        public int bestVC { get; set; }
    }
}
