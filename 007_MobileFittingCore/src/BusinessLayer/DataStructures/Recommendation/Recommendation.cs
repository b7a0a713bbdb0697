/*
 * Groups a mold, ear side, HiName, cluster and BestVc into one result. EarSide starts as
 * EnumEarSide.None until set, while the others take their type defaults.
 */
namespace MobileFitting.Core.BusinessLayer.DataStructures.Recommendation
{
    #region

    using Configuration;

    #endregion

    public class Recommendation
    {
        #region Public properties

        public EnumMold Mold { get; set; }

        public EnumEarSide EarSide { get; set; } = EnumEarSide.None;

        public string HiName { get; set; }

        public EnumCluster Cluster { get; set; }

        public int BestVc { get; set; }

        #endregion
    }
}
