/*
 * A plain settable record pairing HiName with a hit count, a float Gmax, a product-group text and
 * a HiCategory; no value is validated.
 */
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.DataStructures.HiData;

namespace MobileFitting.Core.BusinessLayer.RecommendationEngine
{
    public class FingerFit
    {
        public string HiName
        {
            set;
            get;
        }

        public int HitCount
        {
            set;
            get;
        }

        public float Gmax
        {
            set;
            get;
        }

        public string ProductGroupText
        {
            set;
            get;
        }

        public HiCategory Category
        {
            set;
            get;
        }
    }
}
