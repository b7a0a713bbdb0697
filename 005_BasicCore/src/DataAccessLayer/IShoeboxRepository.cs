using MobileFitting.Core.BusinessLayer.DataStructures;
using System.Collections.Generic;
using Basic.Core.BusinessLayer.DataStructures;

namespace Basic.Core.DataAccessLayer
{
    public interface IShoeboxRepository
    {
        /// <summary>
        /// Get the Shoebox using the Shoebox ID.
        /// </summary>
        /// <param name="shoeboxId"></param>
        /// <returns></returns>
        Shoebox GetShoeboxDataById(string shoeboxId);

        /// <summary>
        /// Get the Shoebox using the Customer ID.
        /// </summary>
        /// <param name="customerId"></param>
        /// <returns></returns>
        Shoebox GetShoeboxDataByCustomerId(string customerId);

        /// <summary>
        /// Saves a shoebox record.
        /// </summary>
        /// <param name="record"></param>
        /// <returns>Id of the inserted/updated record.</returns>
        int SaveShoeboxData(Shoebox record);

        /// <summary>
        /// Removes the first shoebox found for the customer and returns 0 when there is none.
        /// </summary>
        int DeleteShoeboxData(string customerId);

        int UpdateShoeboxDataList(IEnumerable<Shoebox> shoeboxDataList);

        int InsertShoeboxDataList(IEnumerable<Shoebox> shoeboxDataList);

        void InsertAndUpdateShoeboxDataList(IEnumerable<Shoebox> shoeboxDataListToInsert, IEnumerable<Shoebox> shoeboxDataListToUpdate);

        /// <summary>
        /// Takes ShoeboxIds, the primary key, whereas the other repositories delete by Guid.
        /// </summary>
        void DeleteShoeboxDataList(IList<string> shoeboxIds);

        IList<Shoebox> GetChangedShoeboxDataList();
    }
}
