/*
 * Declares customer storage: lookups by id or guid, counts, changed records, single and batch
 * writes, deletes by guid, and counts of new or modified customers within a date range.
 */
using Basic.Core.BusinessLayer.DataStructures;
using MobileFitting.Core.BusinessLayer.Configuration;
using System;
using System.Collections.Generic;

namespace Basic.Core.DataAccessLayer
{
    public interface ICustomerRepository
    {
        Customer GetCustomer(string custId);

        Customer GetCustomerByGuid(string guid);

        IList<Customer> GetCustomers();

        int GetCustomersCount();

        IList<Customer> GetChangedCustomers();
            
        /// <summary>
        /// The caller states through isNewCustomer whether the record is new.
        /// </summary>
        int SaveCustomer(Customer record, bool isNewCustomer);

        int DeleteCustomer(string custId);

        int UpdateCustomers(IEnumerable<Customer> customers);

        int InsertCustomers(IEnumerable<Customer> customers);

        /// <summary>
        /// Takes separate collections for the records to insert and the records to update, and
        /// returns nothing.
        /// </summary>
        void InsertAndUpdateCustomers(IEnumerable<Customer> customersToInsert, IEnumerable<Customer> customersToUpdate);

        void DeleteCustomers(IList<string> customerGuids);
        /// <summary>
        /// Both methods take a from and to DateTime and return a count.
        /// </summary>
        int GetNewCustomersForDates(DateTime fromDateTime, DateTime toDateTime);
        int GetModifiedCustomersForDates(DateTime fromDateTime, DateTime toDateTime);
    }
}
