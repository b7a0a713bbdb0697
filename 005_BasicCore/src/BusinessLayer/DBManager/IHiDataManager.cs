/*
 * Declares the contract for reading and maintaining hearing-instrument (HI) data by brand, HI
 * brand, HI name and coupling type. Many lookups come in pairs, one taking hiBrand and one without
 * it. Results are lists, single values or dictionaries keyed by EnumCluster or by int.
 * GetHiDataByName returns the HiData type that the alias below selects, which is a different type
 * from the HiDataDto the other getters return.
 */
using MobileFitting.Core.BusinessLayer.Configuration;
using System.Collections.Generic;
using Basic.Core.DataAccessLayer;
using MobileFitting.Core.BusinessLayer.DataStructures;
using MobileFitting.Core.BusinessLayer.DataStructures.HiData;
using Autofac;
using HiData = Basic.Core.BusinessLayer.DataStructures.HiData;

namespace Basic.Core.BusinessLayer.DBManager
{
    public interface IHiDataManager
    {
        /// <summary>
        /// Get all the HI data that match certain brand and HiBrand.
        /// </summary>
        /// <param name="brand"></param>
        /// <param name="hiBrand"></param>
        /// <returns></returns>
        IList<HiDataDto> GetHiData(string brand, string hiBrand);

        /// <summary>
        /// Get the HI data associated to a particular HI.
        /// </summary>
        /// <param name="brand"></param>
        /// <param name="hiName"></param>
        /// <returns></returns>
        HiDataDto GetHiDataForHi(string brand, string hiName);

        int SaveHiData(HiDataDto data);

        /// <summary>
        /// The string-to-bool dictionary has the same shape that GetTailoredHiNames returns.
        /// </summary>
        int SaveHiData(Dictionary<string, bool> data);

        int DeleteAllHiData();

        /// <summary>
        /// Gives one float for each EnumCluster key; the overload below takes the HI name alone,
        /// without the HI brand.
        /// </summary>
        Dictionary<EnumCluster, float> GetLomaxForClusters(string hiBrand, string hiName);

        Dictionary<EnumCluster, float> GetLomaxForClusters(string hiName);

        Dictionary<int, float[]> GetFittingRange(string hiBrand, string hiName);

        /// <summary>
        /// Gives a list of int-to-float-array maps rather than the single map that GetFittingRange
        /// returns; couplingType defaults to null and isOverview defaults to false.
        /// </summary>
        IList<Dictionary<int, float[]>> GetUiFittingRange(string hiBrand, string hiName, string couplingType = null, bool isOverview = false);
        IList<Dictionary<int, float[]>> GetUiFittingRangeWithoutBrand(string hiName, string couplingType = null, bool isOverview = false);

        IList<string> GetCouplingTypes(string hiBrand, string hiName);
        IList<string> GetUiCouplingTypes(string hiBrand, string hiName);

        /// <summary>
        /// The mold argument is optional and defaults to null.
        /// </summary>
        int GetClusterInstant(string brand, string hiName, string mold = null);

        IList<string> GetHiNames(string hiBrand);

        Dictionary<string, bool> GetTailoredHiNames(string hiBrand);

        IList<string> GetHiBrands(string brand);

        IList<string> GetHiBrands();

        string GetProductGroup(string hiBrand, string hiName);

        string GetProductGroup(string hiName);

        string GetDeviceType(string hiBrand, string hiName);

        string GetDeviceType(string hiName);

        int GetDeviceLomax(string hiBrand, string hiName);

        int GetDeviceLomax(string hiName);

        bool GetDeviceSupportForFourBand(string hiName);

        string GetHiTypeUri(string hiName, string couplingType = null);

        /// <summary>
        /// Takes an HI brand and a type URI, so a URI produced by GetHiTypeUri can be used to look
        /// the name up again.
        /// </summary>
        string GetHiName(string hiBrand, string hiTypeUri);

        HiData GetHiDataByName(string hiName);
    }
}
