namespace Acoustic.Core.BusinessLayer.Configuration
{
    /// <summary>
    /// The hearing aid's clusters, numbered from 1 as the app keeps them; a command carries the number less one.
    /// </summary>
    public enum DeviceCluster
    {
        /// <summary>
        /// Cluster_one is 1, so its command frames carry 0.
        /// </summary>
        Cluster_one = 1
    }
}
