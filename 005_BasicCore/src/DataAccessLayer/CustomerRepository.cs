/*
 * Gives the app customer storage through ICustomerRepository. Every call goes to the shared
 * BasicDatabase.Instance, so the repository holds no state. It reads single customers by id or
 * GUID, all customers, a count, or only the changed ones. It writes by save, bulk insert, bulk
 * update or a combined insert-and-update. It deletes by id or by a list of GUIDs, and it counts
 * customers created or modified within a date range. Unlike the audiogram repository, the list
 * reads are returned as the database gives them and not copied.
 */
using System;
using System.Collections.Generic;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.DataLayer;

namespace Basic.Core.DataAccessLayer
{
    public class CustomerRepository : ICustomerRepository
    {     
        #region Constructor

        public CustomerRepository()
        {            
        }

        #endregion


        #region Implemented Methods

        public Customer GetCustomer(string custId)
        {
            return BasicDatabase.Instance.GetCustomer(custId);
        }

        public Customer GetCustomerByGuid(string guid)
        {
            return BasicDatabase.Instance.GetCustomerByGuid(guid);
        }

        public IList<Customer> GetCustomers()
        {
            return BasicDatabase.Instance.GetCustomers();
        }

        /// <summary>
        /// Returns a number rather than loading the records, so callers can size or check the store
        /// cheaply.
        /// </summary>
        public int GetCustomersCount()
        {
            return BasicDatabase.Instance.GetCustomersCount();
        }

        public IList<Customer> GetChangedCustomers()
        {
            return BasicDatabase.Instance.GetChangedCustomers();
        }

        /// <summary>
        /// isNewCustomer goes to the database unchanged; the caller, not this class, decides
        /// whether the record is an insert or an update.
        /// </summary>
        public int SaveCustomer(Customer record, bool isNewCustomer)
        {
            return BasicDatabase.Instance.SaveCustomer(record, isNewCustomer);
        }

        public int DeleteCustomer(string custId)
        {
            return BasicDatabase.Instance.DeleteCustomer(custId);
        }

        public int UpdateCustomers(IEnumerable<Customer> customers)
        {
            return BasicDatabase.Instance.UpdateCustomers(customers);
        }

        public int InsertCustomers(IEnumerable<Customer> customers)
        {
            return BasicDatabase.Instance.InsertCustomers(customers);
        }

        public void InsertAndUpdateCustomers(IEnumerable<Customer> customersToInsert, IEnumerable<Customer> customersToUpdate)
        {
            BasicDatabase.Instance.InsertAndUpdateCustomers(customersToInsert, customersToUpdate);
        }

        public void DeleteCustomers(IList<string> customerGuids)
        {
            BasicDatabase.Instance.DeleteCustomers(customerGuids);
        }

        /// <summary>
        /// Both date-range methods return a count of matching customers, not the records
        /// themselves; the range bounds go to the database as given.
        /// </summary>
        public int GetNewCustomersForDates(DateTime fromDateTime, DateTime toDateTime)
        {
            return BasicDatabase.Instance.GetNewCustomersForDates(fromDateTime, toDateTime);
        }

        public int GetModifiedCustomersForDates(DateTime fromDateTime, DateTime toDateTime)
        {
            return BasicDatabase.Instance.GetModifiedCustomersForDates(fromDateTime, toDateTime);
        }
        #endregion Implemented Methods
    }
}
