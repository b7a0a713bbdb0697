/*
 * Converts between the cloud document enums and the app's enums for ear side, mold type and
 * cluster. Each pair of overloads maps one direction. Unknown values fall back to a fixed default,
 * and those defaults differ by direction, so some values do not survive a round trip.
 */
using Basic.Core.BusinessLayer.DataStructures;
using MobileFitting.Core.BusinessLayer.Configuration;

namespace Basic.Core.ServiceAccessLayer
{
    public class EnumerationMapping
    {
        #region HI Value Converter

        public EnumEarSide EarSideConverter(DocumentEarSide earSide)
        {
            switch (earSide)
            {
                // The document codes l, r and b map to Left, Right and Both.
                case DocumentEarSide.l:
                    return EnumEarSide.Left;
                case DocumentEarSide.r:
                    return EnumEarSide.Right;
                case DocumentEarSide.b:
                    return EnumEarSide.Both;
                // Any document value other than l, r or b is reported as NotSpecified instead of
                // being guessed.
                default:
                    return EnumEarSide.NotSpecified;
            }
        }

        public DocumentEarSide EarSideConverter(EnumEarSide earSide)
        {
            switch (earSide)
            {
                case EnumEarSide.Left:
                    return DocumentEarSide.l;
                case EnumEarSide.Right:
                    return DocumentEarSide.r;
                case EnumEarSide.Both:
                    return DocumentEarSide.b;
                // NotSpecified and any other unlisted side are sent as b. A NotSpecified side
                // therefore comes back as Both after a round trip.
                default:
                    return DocumentEarSide.b;
            }
        }

        public EnumMold MoldConverter(CFitMold moldType)
        {
            switch (moldType)
            {
                case CFitMold.Mold:
                    return EnumMold.Mold;
                case CFitMold.Tip:
                    return EnumMold.Tip;
                case CFitMold.Sleeve:
                    return EnumMold.Sleeve;
                // Any unlisted CFitMold value becomes SelectedTip on the app side.
                default:
                    return EnumMold.SelectedTip;
            }
        }

        public CFitMold MoldConverter(EnumMold moldType)
        {
            // Tip is the starting value, so SelectedTip and any other unlisted EnumMold leave as
            // Tip. SelectedTip therefore returns as Tip after a round trip.
            var mold = CFitMold.Tip;
            switch (moldType)
            {
                case EnumMold.Mold:
                    mold = CFitMold.Mold;
                    break;
                case EnumMold.Tip:
                    mold = CFitMold.Tip;
                    break;
                case EnumMold.Sleeve:
                    mold = CFitMold.Sleeve;
                    break;
            }
            return mold;
        }

        public EnumCluster ClusterConverter(CFitCluster clusterType)
        {
            // An unlisted CFitCluster leaves the starting value None in place.
            var cluster = EnumCluster.None;
            switch (clusterType)
            {
                // Cluster1 to Cluster6 map in order to P1 to P6.
                case CFitCluster.Cluster1:
                    cluster = EnumCluster.P1;
                    break;
                case CFitCluster.Cluster2:
                    cluster = EnumCluster.P2;
                    break;
                case CFitCluster.Cluster3:
                    cluster = EnumCluster.P3;
                    break;
                case CFitCluster.Cluster4:
                    cluster = EnumCluster.P4;
                    break;
                case CFitCluster.Cluster5:
                    cluster = EnumCluster.P5;
                    break;
                case CFitCluster.Cluster6:
                    cluster = EnumCluster.P6;
                    break;
            }
            return cluster;
        }

        public CFitCluster ClusterConverter(EnumCluster clusterType)
        {
            switch (clusterType)
            {
                case EnumCluster.P1:
                    return CFitCluster.Cluster1;
                case EnumCluster.P2:
                    return CFitCluster.Cluster2;
                case EnumCluster.P3:
                    return CFitCluster.Cluster3;
                case EnumCluster.P4:
                    return CFitCluster.Cluster4;
                case EnumCluster.P5:
                    return CFitCluster.Cluster5;
                case EnumCluster.P6:
                    return CFitCluster.Cluster6;
                // None and any other unlisted value are sent as Cluster1. A None cluster therefore
                // comes back as P1 after a round trip.
                default:
                    return CFitCluster.Cluster1;
            }
        }
        #endregion
    }
}
