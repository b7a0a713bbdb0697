#region "Namespaces"

using System.Collections.Generic;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.DataLayer;

#endregion "Namespaces"

namespace Basic.Core.DataAccessLayer
{
    #region "Class ShoeboxRepository"

    /// <summary>
    /// Repository of Shoebox
    /// </summary>
    public class ShoeboxRepository : IShoeboxRepository
    {
        #region "Constructors"

        /// <summary>
        /// Constructor of ShoeboxRepository class
        /// </summary>
        public ShoeboxRepository()
        {
        }

        #endregion "Constructors"

        #region "Public functions"

        /// <summary>
        /// Method to get shoebox data by shoeboxId
        /// </summary>
        /// <param name="shoeboxId"></param>
        /// <returns></returns>
        public Shoebox GetShoeboxDataById(string shoeboxId)
        {
            // Direct pass-through to the shared BasicDatabase.Instance; this class keeps no state
            // of its own.
            return BasicDatabase.Instance.GetShoeboxDataById(shoeboxId);
        }

        /// <summary>
        /// Method to get shoebox data for a given customerId
        /// </summary>
        /// <param name="customerId"></param>
        /// <returns></returns>
        public Shoebox GetShoeboxDataByCustomerId(string customerId)
        {
            // Looks up by customer id rather than shoebox id; both lookups return a single
            // Shoebox.
            return BasicDatabase.Instance.GetShoeboxDataByCustomerId(customerId);
        }

        /// <summary>
        /// Method to save shoebox record
        /// </summary>
        /// <param name="record"></param>
        /// <returns></returns>
        public int SaveShoeboxData(Shoebox record)
        {
            return BasicDatabase.Instance.SaveShoeboxData(record);
        }

        /// <summary>
        /// Method to delete shoebox record
        /// </summary>
        /// <param name="customerId"></param>
        /// <returns></returns>
        public int DeleteShoeboxData(string customerId)
        {
            // The single delete is keyed by customer id, while DeleteShoeboxDataList takes shoebox
            // ids.
            return BasicDatabase.Instance.DeleteShoeboxData(customerId);
        }

        /// <summary>
        /// Method to update list of shoebox records
        /// </summary>
        /// <param name="shoeboxDataList"></param>
        /// <returns></returns>
        public int UpdateShoeboxDataList(IEnumerable<Shoebox> shoeboxDataList)
        {
            // The database's int result is returned unchanged.
            return BasicDatabase.Instance.UpdateShoeboxDataList(shoeboxDataList);
        }

        /// <summary>
        /// Method to insert list of shoebox records
        /// </summary>
        /// <param name="shoeboxDataList"></param>
        /// <returns></returns>
        public int InsertShoeboxDataList(IEnumerable<Shoebox> shoeboxDataList)
        {
            return BasicDatabase.Instance.InsertShoeboxDataList(shoeboxDataList);
        }

        /// <summary>
        /// Method to update and insert shoebox records
        /// </summary>
        /// <param name="shoeboxDataListToInsert"></param>
        /// <param name="shoeboxDataListToUpdate"></param>
        public void InsertAndUpdateShoeboxDataList(IEnumerable<Shoebox> shoeboxDataListToInsert, IEnumerable<Shoebox> shoeboxDataListToUpdate)
        {
            // Insert and update lists go to the database in one call; no count is returned, unlike
            // the separate Insert and Update methods.
            BasicDatabase.Instance.InsertAndUpdateShoeboxDataList(shoeboxDataListToInsert, shoeboxDataListToUpdate);
        }

        /// <summary>
        /// Method to delete list of shoebox records
        /// </summary>
        /// <param name="shoeboxIds"></param>
        public void DeleteShoeboxDataList(IList<string> shoeboxIds)
        {
            // Entries are shoebox ids, not customer ids.
            BasicDatabase.Instance.DeleteShoeboxDataList(shoeboxIds);
        }

        /// <summary>
        /// Method to get changed shoebox records
        /// </summary>
        /// <returns></returns>
        public IList<Shoebox> GetChangedShoeboxDataList()
        {
            // Returned as received rather than copied into a new list.
            return BasicDatabase.Instance.GetChangedShoeboxDataList();
        }

        #endregion "Public functions"
    }

    #endregion "Class ShoeboxRepository"
}
