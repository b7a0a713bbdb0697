using System.Collections.Generic;
using System.Linq;
using Basic.Core.BusinessLayer.Configuration;
using Basic.Core.BusinessLayer.DBManager;
using MobileFitting.Core.BusinessLayer.Configuration;
using IConfigurationManager = Basic.Core.BusinessLayer.DBManager.IConfigurationManager;
using IHiDataManager = Basic.Core.BusinessLayer.DBManager.IHiDataManager;

namespace Basic.Core.BusinessLayer.Coupling
{
    /// <summary>
    /// Maps an HI's product group and mold type to the recommended earhook, earmold length and vent
    /// through three fixed tables. A pair missing from a table yields NONE or Undefined instead of
    /// throwing.
    /// </summary>
    public class AcousticalParameters
    {
        /// <summary>
        /// The product group keys compare ordinally and case-sensitively, so "sp" or "S " matches
        /// no row.
        /// </summary>
        private const string ProductGroupS = "S";
        private const string ProductGroupP = "P";
        private const string ProductGroupSp = "SP";
        private const string ProductGroupItc = "ITC";
        private const string ProductGroupCic = "CIC";

        private readonly IConfigurationManager _configurationManager;
        private readonly IHiDataManager _hiDataManager;
        private readonly Dictionary<string, Dictionary<EnumMold, EnumEarhook>> _earhookDictionary;

        private readonly Dictionary<string, Dictionary<EnumMold, EnumEarMoldLength>> _earMoldLengthDictionary;

        private readonly Dictionary<string, Dictionary<EnumMold, EnumVent>> _ventDictionary;

        public AcousticalParameters(IHiDataManager hiDataManager, IConfigurationManager configurationManager)
        {
            // Groups S, P and SP accept OPENTIP and SLIMTIP, and ITC and CIC accept only ITEDOME.
            // Any other mold, for example ITEDOME for group P, is a missing key. S uses the
            // earhook with damper, P and SP the one without.
            _earhookDictionary = new Dictionary<string, Dictionary<EnumMold, EnumEarhook>>
            {
                {
                    ProductGroupS, new Dictionary<EnumMold, EnumEarhook>
                    {
                        {EnumMold.OPENTIP, EnumEarhook.STANDARDEARHOOKWITHDAMPER},
                        {EnumMold.SLIMTIP, EnumEarhook.STANDARDEARHOOKWITHDAMPER}
                    }
                },
                {
                    ProductGroupP, new Dictionary<EnumMold, EnumEarhook>
                    {
                        {EnumMold.OPENTIP, EnumEarhook.STANDARDEARHOOKWITHOUTDAMPER},
                        {EnumMold.SLIMTIP, EnumEarhook.STANDARDEARHOOKWITHOUTDAMPER}
                    }
                },
                {
                    ProductGroupSp, new Dictionary<EnumMold, EnumEarhook>
                    {
                        {EnumMold.OPENTIP, EnumEarhook.STANDARDEARHOOKWITHOUTDAMPER},
                        {EnumMold.SLIMTIP, EnumEarhook.STANDARDEARHOOKWITHOUTDAMPER}
                    }
                },
                {
                    ProductGroupItc, new Dictionary<EnumMold, EnumEarhook>
                    {
                        {EnumMold.ITEDOME, EnumEarhook.ITEDOME}
                    }
                },
                {
                    ProductGroupCic, new Dictionary<EnumMold, EnumEarhook>
                    {
                        {EnumMold.ITEDOME, EnumEarhook.ITEDOME}
                    }
                }
            };

            // ITC and CIC map to EARMOLDNONE, a real table entry, which differs from the NONE
            // returned for a missing pair.
            _earMoldLengthDictionary = new Dictionary<string, Dictionary<EnumMold, EnumEarMoldLength>>
            {
                {
                    ProductGroupS, new Dictionary<EnumMold, EnumEarMoldLength>
                    {
                        {EnumMold.OPENTIP, EnumEarMoldLength.EARMOLDSHORT},
                        {EnumMold.SLIMTIP, EnumEarMoldLength.EARMOLDSHORT}
                    }
                },
                {
                    ProductGroupP, new Dictionary<EnumMold, EnumEarMoldLength>
                    {
                        {EnumMold.OPENTIP, EnumEarMoldLength.EARMOLDSHORT},
                        {EnumMold.SLIMTIP, EnumEarMoldLength.EARMOLDSHORT}
                    }
                },
                {
                    ProductGroupSp, new Dictionary<EnumMold, EnumEarMoldLength>
                    {
                        {EnumMold.OPENTIP, EnumEarMoldLength.EARMOLDSHORT},
                        {EnumMold.SLIMTIP, EnumEarMoldLength.EARMOLDSHORT}
                    }
                },
                {
                    ProductGroupItc, new Dictionary<EnumMold, EnumEarMoldLength>
                    {
                        {EnumMold.ITEDOME, EnumEarMoldLength.EARMOLDNONE}
                    }
                },
                {
                    ProductGroupCic, new Dictionary<EnumMold, EnumEarMoldLength>
                    {
                        {EnumMold.ITEDOME, EnumEarMoldLength.EARMOLDNONE}
                    }
                }
            };

            // For example, group P with SLIMTIP gives VENT_1_0MM and group S with SLIMTIP gives
            // OPENTIP. In S, P and SP an OPENTIP mold gets DOUBLETIP.
            _ventDictionary = new Dictionary<string, Dictionary<EnumMold, EnumVent>>
            {
                {
                    ProductGroupS, new Dictionary<EnumMold, EnumVent>
                    {
                        {EnumMold.OPENTIP, EnumVent.DOUBLETIP},
                        {EnumMold.SLIMTIP, EnumVent.OPENTIP}
                    }
                },
                {
                    ProductGroupP, new Dictionary<EnumMold, EnumVent>
                    {
                        {EnumMold.OPENTIP, EnumVent.DOUBLETIP},
                        {EnumMold.SLIMTIP, EnumVent.VENT_1_0MM}
                    }
                },
                {
                    ProductGroupSp, new Dictionary<EnumMold, EnumVent>
                    {
                        {EnumMold.OPENTIP, EnumVent.DOUBLETIP},
                        {EnumMold.SLIMTIP, EnumVent.VENT_1_0MM}
                    }
                },
                {
                    ProductGroupItc, new Dictionary<EnumMold, EnumVent>
                    {
                        {EnumMold.ITEDOME, EnumVent.CLICKSLEEVE_UNVENTED_ITE}
                    }
                },
                {
                    ProductGroupCic, new Dictionary<EnumMold, EnumVent>
                    {
                        {EnumMold.ITEDOME, EnumVent.CLICKSLEEVE_UNVENTED_ITE}
                    }
                }
            };
            _hiDataManager = hiDataManager;
            _configurationManager = configurationManager;
        }

        /// <summary>
        ///     Gets the earhook associated with a Hi product and corresponding coupling.
        ///     Note that this determination is solely based on the product group of the Hi product
        /// </summary>
        /// <param name="hiName">Name of the Product</param>
        /// <param name="moldType">Currently selected mold on the Fitting Screen</param>
        /// <returns>The earhook type to use as recommended for the specified Hi product and coupling</returns>
        public EnumEarhook GetEarhookForHi(string hiName, EnumMold moldType)
        {
            // The product group lookup sits outside the try, so a KeyNotFoundException from
            // GetProductGroup propagates. Only a missing table entry yields NONE.
            var productGroup = _hiDataManager.GetProductGroup(_configurationManager.GetHiBrand().ToString(), hiName);
            try
            {
                // A null product group makes the indexer throw ArgumentNullException, which is not
                // caught.
                return _earhookDictionary[productGroup][moldType];
            }
            catch (KeyNotFoundException)
            {
                return EnumEarhook.NONE;
            }
        }

        /// <summary>
        ///     Gets the earmold length associated with a Hi product and corresponding coupling.
        /// </summary>
        /// <param name="hiName">Name of the Product</param>
        /// <param name="moldType">Currently selected mold on the Fitting Screen</param>
        /// <returns>The earmold length to use as recommended for the specified Hi product and coupling</returns>
        public EnumEarMoldLength GetEarMoldLengthForHi(string hiName, EnumMold moldType)
        {
            try
            {
                // Here the product group lookup sits inside the try, so a KeyNotFoundException
                // thrown by GetProductGroup also yields NONE.
                return _earMoldLengthDictionary[_hiDataManager.GetProductGroup(_configurationManager.GetHiBrand().ToString(), hiName)][moldType];
            }
            catch (KeyNotFoundException)
            {
                return EnumEarMoldLength.NONE;
            }
        }

        /// <summary>
        ///     Gets the vent associated with a Hi product and corresponding coupling.
        /// </summary>
        /// <param name="hiName">Product Name</param>
        /// <param name="moldType">coupling Type</param>
        /// <returns>The vent to use as recommended for the specified Hi product and coupling</returns>
        public EnumVent GetVentForHi(string hiName, EnumMold moldType)
        {
            try
            {
                // As above, a KeyNotFoundException from GetProductGroup also ends in NONE.
                return _ventDictionary[_hiDataManager.GetProductGroup(_configurationManager.GetHiBrand().ToString(), hiName)][moldType];
            }
            catch (KeyNotFoundException)
            {
                return EnumVent.NONE;
            }
        }

        /// <summary>
        ///     Gets the default coupling associated with a Hi product and a specified earhook.
        ///     Note that this determination is solely based on the product group of the Hi product
        /// </summary>
        /// <param name="hiName">Name of the Product</param>
        /// <param name="earhook">Earhook to be used based on the selected coupling on the Fitting Screen</param>
        /// <returns>The standard coupling for a Hi product and the selected earhook</returns>
        public EnumMold GetMoldForHi(string hiName, EnumEarhook earhook)
        {
            var productGroup = _hiDataManager.GetProductGroup(_configurationManager.GetHiBrand().ToString(), hiName);
            try
            {
                // This is a reverse lookup. In S, P and SP, OPENTIP and SLIMTIP map to the same
                // earhook, so the result is whichever entry the dictionary enumerates first. ITC
                // with the ITEDOME earhook gives ITEDOME.
                var moldEarhook =
                    _earhookDictionary[productGroup].FirstOrDefault(x => x.Value == earhook);
                return moldEarhook.Key;
            }
            catch (KeyNotFoundException)
            {
                // Only a product group missing from the earhook table reaches this return.
                return EnumMold.Undefined;
            }
        }
    }
}
