namespace Basic.Core.BusinessLayer.DataStructures
{
    /// <summary>
    /// The payload of one ear of a "HiSettings" document: the recommended HI and its settings.
    /// </summary>
    public class HiSettings
    {
        public EqualizerSettings equalizer { get; set; }

        public HiSpecification hiSpecification { get; set; }

        public AcousticalParameters acousticalParameters { get; set; }

        public ClusterFit clusterFit { get; set; }
    }
}
