namespace MobileFitting.Core.BusinessLayer.Configuration
{
    public enum EnumCluster
    {
        None,
        P1,
        P2,
        P3,
        P4,
        P5,
        P6,

        // Names 005 and 006 use for the same clusters (stored numbers stay)
        Cluster1 = P1,
        Cluster2 = P2,
        Cluster3 = P3,
        Cluster4 = P4,
        Cluster5 = P5,
        Cluster6 = P6,
        CL1 = P1,
        CL2 = P2,
        CL3 = P3,
        CL4 = P4,
        CL6 = P6,
        NONE = None,
        NotSpecified = None,
        Undefined = None,
        Unknown = None,

        // Value 006 uses, appended
        Universal = P6 + 1
    }
}
