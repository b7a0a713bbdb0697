/*
 * Tracks the GUIDs of deleted customers and documents through the shared BasicDatabase.Instance.
 * Deletions are first recorded with the Save methods and read back as lists of GUIDs. The Clear
 * methods then remove only the GUIDs passed in, so entries added after a read are kept until they
 * are cleared themselves.
 */
using System.Collections.Generic;
using Basic.Core.DataLayer;

namespace Basic.Core.DataAccessLayer
{
    public class DeletedDatasetRepository : IDeletedDatasetRepository
    {
        #region Constructor
        public DeletedDatasetRepository()
        {
        }
        #endregion

        #region Implemented Methods

        public int SaveDeletedCustomer(string custGuid)
        {
            return BasicDatabase.Instance.SaveDeletedCustomer(custGuid);
        }

        public int SaveDeletedDocument(string docGuid)
        {
            return BasicDatabase.Instance.SaveDeletedDocument(docGuid);
        }

        public IList<string> GetDeletedCustomers()
        {
            return BasicDatabase.Instance.GetDeletedCustomers();
        }

        public IList<string> GetDeletedDocuments()
        {
            return BasicDatabase.Instance.GetDeletedDocuments();
        }

        public void ClearDeletedCustomers(IList<string> customerGuids)
        {
            BasicDatabase.Instance.ClearDeletedCustomers(customerGuids);
        }

        public void ClearDeletedDocuments(IList<string> documentGuids)
        {
            BasicDatabase.Instance.ClearDeletedDocuments(documentGuids);
        }
        #endregion Implemented Methods
    }
}
