#region "Namespaces"

using System.Collections.Generic;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.DataLayer;

#endregion "Namespaces"

namespace Basic.Core.DataAccessLayer
{
    #region "Class HiDataRepository"

    /// <summary>
    /// Class that holds the HI data records
    /// </summary>
    public class HiDataRepository : IHiDataRepository
    {
        #region "Constructors"

        /// <summary>
        /// Constructor of HiDataRepository class
        /// </summary>
        public HiDataRepository()
        {
        }

        #endregion "Constructors"

        #region "Public methods"

        /// <summary>
        /// Method to get all Hi records
        /// </summary>
        /// <returns></returns>
        public IList<HiData> GetHiData()
        {
            // Every call goes straight to the shared BasicDatabase.Instance; this class holds no
            // state. Results are copied into a new list, so callers can change it without touching
            // what the database returned.
            return new List<HiData>(BasicDatabase.Instance.GetHiData());
        }

        /// <summary>
        /// Method to save Hi record
        /// </summary>
        /// <param name="record"></param>
        /// <returns></returns>
        public int SaveHiData(HiData record)
        {
            // The database's int result is returned unchanged; the same holds for the other int
            // methods here.
            return BasicDatabase.Instance.SaveHiData(record);
        }

        /// <summary>
        /// Method to delete all HI records
        /// </summary>
        /// <returns></returns>
        public int DeleteAllHiData()
        {
            // Removes every HI record, not a filtered set.
            return BasicDatabase.Instance.DeleteAllHiData();
        }

        /// <summary>
        /// Method to update list of HI data records 
        /// </summary>
        /// <param name="hiData"></param>
        /// <returns></returns>
        public int UpdateHiData(IEnumerable<HiData> hiData)
        {
            // All given records go to the database in one call; an empty sequence is handed on as
            // is.
            return BasicDatabase.Instance.UpdateHiData(hiData);
        }

        /// <summary>
        /// Method to get frequencies for a given HI name and coupling type
        /// </summary>
        /// <param name="hiName"></param>
        /// <param name="couplingType"></param>
        /// <returns></returns>
        public IList<Frequency> GetFrequencyData(string hiName, string couplingType)
        {
            // Filters by both HI name and coupling type; the parameterless overload returns every
            // frequency record.
            return new List<Frequency>(BasicDatabase.Instance.GetFrequencyData(hiName, couplingType));
        }

        /// <summary>
        /// Method to get all frequency records
        /// </summary>
        /// <returns></returns>
        public IList<Frequency> GetFrequencyData()
        {
            return new List<Frequency>(BasicDatabase.Instance.GetFrequencyData());
        }

        /// <summary>
        /// Method to save frequency record
        /// </summary>
        /// <param name="record"></param>
        /// <returns></returns>
        public int SaveFrequencyData(Frequency record)
        {
            return BasicDatabase.Instance.SaveFrequencyData(record);
        }

        /// <summary>
        /// Method to delete all frequency records
        /// </summary>
        /// <returns></returns>
        public int DeleteAllFrequencyData()
        {
            // Clears all frequency records regardless of HI name or coupling type.
            return BasicDatabase.Instance.DeleteAllFrequencyData();
        }

        /// <summary>
        /// Method to update list of frequency records
        /// </summary>
        /// <param name="frequencies"></param>
        /// <returns></returns>
        public int UpdateFreqData(IEnumerable<Frequency> frequencies)
        {
            return BasicDatabase.Instance.UpdateFreqData(frequencies);
        }

        /// <summary>
        /// Method to get cluster for a given HI name and coupling type
        /// </summary>
        /// <param name="hiName"></param>
        /// <param name="couplingType"></param>
        /// <returns></returns>
        public IList<Cluster> GetClusterData(string hiName, string couplingType)
        {
            // Same filtering as GetFrequencyData, applied to cluster records.
            return new List<Cluster>(BasicDatabase.Instance.GetClusterData(hiName, couplingType));
        }

        /// <summary>
        /// Method to get all cluster records
        /// </summary>
        /// <returns></returns>
        public IList<Cluster> GetClusterData()
        {
            return new List<Cluster>(BasicDatabase.Instance.GetClusterData());
        }

        /// <summary>
        /// Method to delete all cluster records
        /// </summary>
        /// <returns></returns>
        public int DeleteAllClusterData()
        {
            // Clears all clusters for every HI name and coupling type.
            return BasicDatabase.Instance.DeleteAllClusterData();
        }

        /// <summary>
        /// Method to update list of cluster records
        /// </summary>
        /// <param name="clusters"></param>
        /// <returns></returns>
        public int UpdateClusterData(IEnumerable<Cluster> clusters)
        {
            return BasicDatabase.Instance.UpdateClusterData(clusters);

        }

        #endregion "Public methods"
    }

    #endregion "Class HiDataRepository"
}
