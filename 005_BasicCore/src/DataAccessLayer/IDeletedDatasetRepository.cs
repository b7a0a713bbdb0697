/*
 * Declares a record of deleted customer and document guids that can be saved, listed and cleared.
 */
using Basic.Core.BusinessLayer.DataStructures;
using MobileFitting.Core.BusinessLayer.DataStructures;
using System;
using System.Collections.Generic;

namespace Basic.Core.DataAccessLayer
{
    public interface IDeletedDatasetRepository
    {
        int SaveDeletedCustomer(String custGuid);

        int SaveDeletedDocument(String docGuid);

        IList<string> GetDeletedCustomers();

        IList<string> GetDeletedDocuments();

        /// <summary>
        /// Takes the specific guids to clear, not a clear-all.
        /// </summary>
        void ClearDeletedCustomers(IList<string> customerGuids);

        void ClearDeletedDocuments(IList<string> documentGuids);
    }
}
