using System;
using System.Collections.Generic;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.RecommendationEngine;
using Basic.Core.DataAccessLayer;
using Foundation.Core.BusinessLayer.Logger;
using MobileFitting.Core.BusinessLayer.Configuration;

namespace Basic.Core.BusinessLayer.DBManager
{
    /// <summary>
    /// Save and delete methods turn any exception from a repository into a return of -1, so callers
    /// must check the result. Read methods let exceptions reach the caller.
    /// </summary>
    public sealed class CustomerDataManager : ICustomerDataManager
    {
        private const string LogTag = "CustomerDataManager";
        private readonly IAudiogramRepository _audiogramRepository;
        private readonly ICustomerRepository _customerRepository;
        private readonly ILogger _logger;
        private readonly IRecommendationRepository _recommendationRepository;
        private readonly RecommendationUtility _recommendationUtility;
        private readonly ISoundComfortRepository _soundComfortRepository;
        private readonly IShoeboxRepository _shoeboxRepository;

        /// <summary>
        /// The logger is only used by SaveCustomer, SaveShoeboxData and DeleteShoeboxData. The
        /// other failures return -1 without any log entry.
        /// </summary>
        public CustomerDataManager(ICustomerRepository customerRepository, IRecommendationRepository recommendationRepository,
            IAudiogramRepository audiogramRepository, ISoundComfortRepository soundComfortRepository, RecommendationUtility recommendationUtility, ILogger logger, IShoeboxRepository shoeboxRepository)
        {
            _customerRepository = customerRepository;
            _recommendationRepository = recommendationRepository;
            _audiogramRepository = audiogramRepository;
            _soundComfortRepository = soundComfortRepository;
            _recommendationUtility = recommendationUtility;
            _shoeboxRepository = shoeboxRepository;
            _logger = logger;
        }

        #region Customer

        /// <summary>
        ///   Get customers from data layer
        /// </summary>
        /// <returns></returns>
        public IList<Customer> GetCustomers()
        {
            return _customerRepository.GetCustomers( );
        }

        /// <summary> 
        ///   Gets count of all customers
        /// </summary>
        /// <returns>Number of customers</returns>
        public int GetCustomersCount()
        {
            return _customerRepository.GetCustomersCount( );
        }

        public IList<Customer> GetChangedCustomers()
        {
            return _customerRepository.GetChangedCustomers( );
        }

        /// <summary>
        ///   Get Customer from data layer on the basis of customerId
        /// </summary>
        /// <param name = "customerId"></param>
        /// <returns>Customer object</returns>
        public Customer GetCustomer( string customerId )
        {
            return _customerRepository.GetCustomer(customerId);
        }

        public Customer GetCustomerByGuid(string guid)
        {
            return _customerRepository.GetCustomerByGuid(guid);
        }

        /// <summary>
        /// isNewCustomer is passed straight to the repository and defaults to false. On an
        /// exception, only the tag and a fixed message are logged; the exception itself is not.
        /// </summary>
        public int SaveCustomer(Customer customer, bool isNewCustomer = false)
        {
            int retVal = -1;
            try
            {
                retVal = _customerRepository.SaveCustomer(customer, isNewCustomer);
            }
            catch (Exception )
            {
                _logger.Log(LogTag, "SaveCustomer failed");
            }

            return retVal;
        }

        public int DeleteCustomer(string customerId)
        {
            // A failure here returns -1 and logs nothing.
            int retVal = -1;
            try
            {
                retVal = _customerRepository.DeleteCustomer(customerId);
            }
            catch (Exception )
            {
            }

            return retVal;
        }

        #endregion

        #region Audiogram

        /// <summary>
        ///     Gets Audiogram depending on customerId.
        /// </summary>
        /// <param name = "customerId">
        ///     CustomerId for which audiogram is required
        /// </param>
        /// <param name = "side"></param>
        /// <returns>
        ///     Audiogram. Returns Null if no audiogram is found for the customer
        /// </returns>
        public Audiogram GetAudiogram(string customerId, EnumEarSide side)
        {
            return _audiogramRepository.GetAudiogram(customerId, side);
        }

        public IList<Audiogram> GetChangedAudiograms()
        {
            return _audiogramRepository.GetChangedAudiograms();
        }

        /// <summary>
        ///     Saves Audiogram depending on customerId and apart from saving the audiogram, also deletes recommendation.
        /// </summary>
        /// <param name = "audiogramInput">
        ///     Input audiogram
        /// </param>
        /// <returns>
        ///     Status of the audiogram save function
        /// </returns>
        public int SaveAudiogram(Audiogram audiogramInput)
        {
            int retVal = -1;
            try
            {
                    // The recommendation for this ear is removed only when GetIsAudiogramExists
                    // reports no audiogram for the customer. The check runs before the save, so it
                    // sees the state before this audiogram is stored. If the delete throws, the
                    // audiogram is not saved and -1 is returned.
                    if (!_recommendationUtility.GetIsAudiogramExists(audiogramInput.CustomerId))
                {
                    _recommendationRepository.DeleteRecommendation(audiogramInput.CustomerId, audiogramInput.EarSide);
                }

                retVal = _audiogramRepository.SaveAudiogram(audiogramInput);
            }
            catch (Exception )
            {
            }

            return retVal;
        }

        /// <summary>
        ///     Deletes Audiogram depending on CustomerId
        /// </summary>
        /// <param name = "customerId"></param>
        /// <param name = "side"></param>
        /// <returns>
        ///     Status of the function
        /// </returns>
        public int DeleteAudiogram(string customerId, EnumEarSide side)
        {
            int retVal = -1;
            try
            {
                retVal = _audiogramRepository.DeleteAudiogram(customerId, side);
            }
            catch (Exception )
            {
            }

            return retVal;
        }

        /// <summary>
        /// Customer-wide counterpart of DeleteAudiogram, which takes an ear side. It also returns
        /// -1 if the repository throws.
        /// </summary>
        public int DeleteAudiograms(string customerId)
        {
            int retVal = -1;
            try
            {
                retVal = _audiogramRepository.DeleteAudiograms(customerId);
            }
            catch (Exception )
            {
            }

            return retVal;
        }

        #endregion

        #region Recommendations

        public Recommendation GetRecommendation(string customerId, EnumEarSide side)
        {
            return _recommendationRepository.GetRecommendation(customerId, side);
        }

        public IList<Recommendation> GetRecommendations(string customerId) // used for Cloud service
        {
            return _recommendationRepository.GetRecommendations(customerId);
        }

        public IList<Recommendation> GetChangedRecommendations()
        {
            return _recommendationRepository.GetChangedRecommendations( );
        }
        public int SaveRecommendation(Recommendation recommendation)
        {
            // Stays -1 if the repository throws; the failure is not logged.
            int retVal = -1;
            try
            {
                retVal = _recommendationRepository.SaveRecommendation(recommendation);
            }
            catch (Exception )
            {
            }

            return retVal;
        }

        #endregion

        #region SoundComfort

        /// <summary>
        ///     Returns Sound comfort
        /// </summary>
        /// <param name = "customerId">
        ///     CustomerId for Sound comfort
        /// </param>
        /// <param name = "earSide"></param>
        /// <returns></returns>
        public SoundComfort GetSoundComfort(string customerId, EnumEarSide earSide)
        {
            return _soundComfortRepository.GetSoundComfort(customerId, earSide);
        }

        /// <summary>
        ///     Get changed sound comfort records
        /// </summary>
        /// <returns></returns>
        public IList<SoundComfort> GetChangedSoundComforts()
        {
            return _soundComfortRepository.GetChangedSoundComforts();
        }

        /// <summary>
        ///     Saves Sound comfort
        /// </summary>
        /// <param name = "sComfort">
        ///     Sound comfort to be saved
        /// </param>
        /// <returns>
        ///     Status of the function
        /// </returns>
        public int SaveSoundComfort(SoundComfort sComfort)
        {
            // Stays -1 if the repository throws; the failure is not logged.
            int retVal = -1;
            try
            {
                retVal = _soundComfortRepository.SaveSoundComfort(sComfort);
            }
            catch (Exception )
            {
            }
            return retVal;
        }

        /// <summary>
        ///     Deletes sound comfort
        /// </summary>
        /// <param name = "customerId"></param>
        /// <param name = "earSide"></param>
        /// <returns></returns>
        public int DeleteSoundComfort(string customerId, EnumEarSide earSide)
        {
            int retVal = -1;
            try
            {
                retVal = _soundComfortRepository.DeleteSoundComfort(customerId, earSide);
            }
            catch (Exception )
            {
            }

            return retVal;
        }

        #endregion

        #region Shoebox measurements

        /// <summary>
        /// Gets shoebox measurement data based on recordid
        /// </summary>
        /// <param name="shoeboxId">The record id.</param>
        /// <returns>the measurement data</returns>
        public Shoebox GetShoeboxDataById(string shoeboxId)
        {
            return _shoeboxRepository.GetShoeboxDataById(shoeboxId);
        }

        /// <summary>
        /// Gets shoebox measurement data based on customer id
        /// </summary>
        /// <param name="customerId">The record id.</param>
        /// <returns>the measurement data</returns>
        public Shoebox GetShoeboxDataByCustomerId(string customerId)
        {
            return _shoeboxRepository.GetShoeboxDataByCustomerId(customerId);
        }

        /// <summary>
        /// Stores shoebox measurement data
        /// </summary>
        /// <param name="record">Shoebox record</param>
        /// <returns>
        ///     Status of the function
        /// </returns>
        public int SaveShoeboxData(Shoebox record)
        {
            // Returns -1 and logs only the tag and a fixed message when the repository throws.
            int retVal = -1;
            try
            {
                retVal = _shoeboxRepository.SaveShoeboxData(record);
            }
            catch (Exception )
            {
                _logger.Log(LogTag, "SaveShoeboxData failed");
            }
            return retVal;
        }
        /// <summary>
        ///     Deletes customer's shoebox measurement data
        /// </summary>
        /// <param name = "customerId"></param>
        /// <returns></returns>
        public int DeleteShoeboxData(string customerId)
        {
            int retVal = -1;
            try
            {
                retVal = _shoeboxRepository.DeleteShoeboxData(customerId);
            }
            catch (Exception )
            {
                _logger.Log(LogTag, "DeleteShoeboxData failed");
            }

            return retVal;
        }
        #endregion
    }
}
