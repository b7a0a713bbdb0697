using System.Collections.Generic;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.DataStructures;

namespace Basic.Core.BusinessLayer.DBManager
{
    /// <summary>
    /// Per-customer records: customer, audiograms per ear, recommendations, sound comfort and
    /// shoebox. Setters return the database result.
    /// </summary>
    public interface ICustomerDataManager
    {
        #region Customer only methods
        /// <summary>
        /// The GetCustomers method gets the customer list from the database.
        /// </summary>
        /// <returns>customer list.</returns>
        IList<Customer> GetCustomers();

        /// <summary>
        /// The GetCustomersCount gets the count of Customer in the database.
        /// </summary>
        /// <returns>total count of Customer.</returns>
        int GetCustomersCount();
		
		/// <summary>
		/// Returns only customers marked as changed, not the full list given by GetCustomers.
		/// </summary>
		IList<Customer> GetChangedCustomers();

        /// <summary>
        /// The GetCustomer is used to retrieve all the customer details from the database.
        /// </summary>
        /// <param name="customerId">customer ID.</param>
        /// <returns>list of customer.</returns>
        Customer GetCustomer(string customerId);

        /// <summary>
        /// The GetCustomerByGuid is used to retrieve all the customer details for a Customer from the database.
        /// </summary>
        /// <param name="guid">customer guid.</param>
        /// <returns>customer data.</returns>
        Customer GetCustomerByGuid(string guid);

        /// <summary>
        /// Saves the customer to the database.
        /// </summary>
        /// <param name="customer">customer.</param>
        /// <param name="isNewCustomer">is new customer.</param>
        /// <returns>row affected.</returns>
        int SaveCustomer(Customer customer, bool isNewCustomer = false);

        /// <summary>
        /// The DeleteCustomer is used to delete the a customer and respective details from all the tables in database referring to that Customer.
        /// </summary>
        /// <param name="customerId">customer ID.</param>
        /// <returns>message for SQLite Database Query.</returns>
        int DeleteCustomer(string customerId);

        #endregion

        #region Audigram methods

        /// <summary>
        /// The GetAudiogram is used to retrieve the audiogram for one ear side.
        /// </summary>
        /// <param name="customerId">customerId unique to each user.</param>
        /// <param name="side">ear side.</param>
        /// <returns>Audiogram dataobject with details.</returns>
        Audiogram GetAudiogram(string customerId, EnumEarSide side);
		
        /// <summary>
        /// Only changed audiograms, across all customers.
        /// </summary>
        IList<Audiogram> GetChangedAudiograms();

        /// <summary>
        /// The SaveAudiogram is used to save audiogram details to the database. 
        /// </summary>
        /// <param name="audiogramInput">audiogram details.</param>
        /// <returns>message for SQLite Database Query.</returns>
        int SaveAudiogram(Audiogram audiogramInput);

        /// <summary>
        /// The DeleteAudiogram is used to delete audiogram for a customer and ear side mentioned earlier.
        /// </summary>
        /// <param name="customerId">customer ID.</param>
        /// <param name="side">ear side.</param>
        /// <returns>message for SQLite Database Query.</returns>
        int DeleteAudiogram(string customerId, EnumEarSide side);

        /// <summary>
        /// The DeleteAudiograms is used to delete audiogram for a customer.
        /// </summary>
        /// <param name="customerId">customer ID.</param>
        /// <returns>message for SQLite Database Query.</returns>
        int DeleteAudiograms(string customerId);

        #endregion

        #region Recommendation

        /// <summary>
        /// AppCenterTracker uses the result without a null check, so a recommendation must exist
        /// for the requested side whenever tracking is on.
        /// </summary>
        Recommendation GetRecommendation(string customerId, EnumEarSide side);

        IList<Recommendation> GetRecommendations(string customerId);
		
        /// <summary>
        /// Only changed recommendations, across all customers.
        /// </summary>
        IList<Recommendation> GetChangedRecommendations();

        int SaveRecommendation(Recommendation recommendation);

        #endregion

        #region Sound comfort

        /// <summary>
        /// May return null. AppCenterTracker then treats the session as lacking sound comfort and
        /// sends no event.
        /// </summary>
        SoundComfort GetSoundComfort(string customerId, EnumEarSide earSide);
		
        IList<SoundComfort> GetChangedSoundComforts();

        int SaveSoundComfort(SoundComfort sComfort);

        /// <summary>
        /// Deletes one ear side only; other sides are left untouched.
        /// </summary>
        int DeleteSoundComfort(string customerId, EnumEarSide earSide);

        #endregion

        #region Shoebox

        /// <summary>
        /// Looks up by the shoebox's own id; GetShoeboxDataByCustomerId looks up by owner.
        /// </summary>
        Shoebox GetShoeboxDataById(string shoeboxId);

        Shoebox GetShoeboxDataByCustomerId(string customerId);

        int SaveShoeboxData(Shoebox record);

        /// <summary>
        /// Takes a customerId, not a shoebox id.
        /// </summary>
        int DeleteShoeboxData(string customerId);

        #endregion
    }
}
