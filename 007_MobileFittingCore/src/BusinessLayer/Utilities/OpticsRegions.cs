/*
 * Supplies one of two fixed region lists as enum-name strings, chosen by a mode flag.
 */
using System.Collections.Generic;
using MobileFitting.Core.BusinessLayer.DataStructures.OpticUser;

namespace MobileFitting.Core.BusinessLayer.Utilities
{
    public class OpticsRegions
    {
        #region PrivateMembers

        private readonly EnumRegion[] _regionList = { EnumRegion.Germany, EnumRegion.Netherland, EnumRegion.SwitzerlandGerman, EnumRegion.SwitzerlandFrench, EnumRegion.Usa};
        /// <summary>
        /// This list is used only when nonTelravioMode is true; Germany is the one region in both
        /// lists.
        /// </summary>
        private readonly EnumRegion[] _regionNonTelravioList = { EnumRegion.Germany, EnumRegion.Brazil, EnumRegion.India, EnumRegion.China };

        #endregion

        #region PublicMethods
        /// <summary>
        /// The default false returns the five names from _regionList, and true returns the four
        /// from _regionNonTelravioList. Either way, a new unsorted list in array order comes back.
        /// </summary>
        public IList<string> ListOfRegions(bool nonTelravioMode = false)
        {
            if (nonTelravioMode)
            {
                IList<string> nonTelravioCountryList = new List<string>();
                foreach (var region in _regionNonTelravioList)
                {
                    nonTelravioCountryList.Add(region.ToString());
                }
                return nonTelravioCountryList;
            }
            IList<string> regionList = new List<string>();
            foreach (var region in _regionList)
            {
                regionList.Add(region.ToString());
            }
            return regionList;

        }

        #endregion
    }
}
