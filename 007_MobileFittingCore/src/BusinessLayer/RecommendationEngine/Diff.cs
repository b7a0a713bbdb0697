/*
 * A plain settable holder that groups an EnumCluster, an integer VcPosition and a double
 * Diff65Sum, with no logic of its own.
 */
using MobileFitting.Core.BusinessLayer.Configuration;

namespace MobileFitting.Core.BusinessLayer.RecommendationEngine
{
    public class Diff
    {
        public EnumCluster Cluster
        {
            get;
            set;
        }

        public int VcPosition
        {
            get;
            set;
        }

        public double Diff65Sum
        {
            get;
            set;
        }
    }
}
