/*
 * Cluster choices None and P1 to P6 take values 0 to 6, and Universal follows at 7.
 */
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

        // Value 006 uses, appended
        Universal = P6 + 1
    }
}
