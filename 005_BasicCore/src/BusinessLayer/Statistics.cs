#region "Namespaces"

using System;
using System.Collections.Generic;
using Basic.Core.DataAccessLayer;

#endregion "Namespaces"

namespace Basic.Core.BusinessLayer
{
    #region "Class Statistics"

    /// <summary>
    /// Class to retrieve statistics
    /// </summary>
    public class Statistics
    {
        #region "Members"

        private readonly ICustomerRepository _customerRepository;
        private readonly IRecommendationRepository _recommendationRepository;

        #endregion "Members"

        #region "Constructors"

        /// <summary>
        /// Constructor of Statistics class
        /// </summary>
        /// <param name="customerRepository"></param>
        /// <param name="recommendationRepository"></param>
        public Statistics(ICustomerRepository customerRepository, IRecommendationRepository recommendationRepository)
        {
            _customerRepository = customerRepository;
            _recommendationRepository = recommendationRepository;
        }

        #endregion "Constructors"

        #region "Helper functions"

        /// <summary>
        /// Function to calculate the from datetime
        /// </summary>
        /// <param name="duration"></param>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public DateTime GetFromDateTimes(EnumDuration duration, DateTime dateTime)
        {
            switch (duration)
            {
                case EnumDuration.Week:
                    dateTime = dateTime.AddDays(-7);
                    break;

                case EnumDuration.Month:
                    dateTime = dateTime.AddMonths(-1);
                    break;

                case EnumDuration.Year:
                    dateTime = dateTime.AddYears(-1);
                    break;

                case EnumDuration.Today:
                    dateTime = dateTime.Date;
                    break;

                case EnumDuration.All:
                    dateTime = DateTime.MinValue;
                    break;
            }

            return dateTime;
        }

        #endregion "Helper functions"

        #region "Public functions"

        /// <summary>
        /// Function to get new customers count in a given duration
        /// </summary>
        /// <param name="duration"></param>
        /// <returns></returns>
        public int NewCustomers(EnumDuration duration)
        {
            // This window is computed in local time, while the other duration overloads use
            // DateTime.UtcNow.
            var currentDateTime = DateTime.Now;
            // The same instant serves as the window end and as the base for its start, so both
            // bounds stay consistent.
            return _customerRepository.GetNewCustomersForDates(GetFromDateTimes(duration, currentDateTime), currentDateTime);
        }

        /// <summary>
        /// Function to get new customers count in a given duration
        /// </summary>
        /// <param name="fromDateTime"></param>
        /// <param name="toDateTime"></param>
        /// <returns></returns>
        public int NewCustomers(DateTime fromDateTime, DateTime toDateTime)
        {
            // Bounds are passed through unchecked; whether they are inclusive is up to the
            // repository.
            return _customerRepository.GetNewCustomersForDates(fromDateTime, toDateTime);
        }

        /// <summary>
        /// Function to get modified customers count in a given duration
        /// </summary>
        /// <param name="duration"></param>
        /// <returns></returns>
        public int ModifiedCustomers(EnumDuration duration)
        {
            var currentDateTime = DateTime.UtcNow;
            return _customerRepository.GetModifiedCustomersForDates(GetFromDateTimes(duration, currentDateTime), currentDateTime);
        }

        /// <summary>
        /// Function to get modified customers count in a given duration
        /// </summary>
        /// <param name="fromDateTime"></param>
        /// <param name="toDateTime"></param>
        /// <returns></returns>
        public int ModifiedCustomers(DateTime fromDateTime, DateTime toDateTime)
        {
            return _customerRepository.GetModifiedCustomersForDates(fromDateTime, toDateTime);
        }

        /// <summary>
        /// Method to get the total number of HI fitted in a given fromDateTime and toDateTime uses ModifiedAt column
        /// </summary>
        /// <param name="duration"></param>
        /// <returns></returns>
        public int NumberOfHIsFittedTotal(EnumDuration duration)
        {
            var currentDateTime = DateTime.UtcNow;
            return _recommendationRepository.NumberOfHIsFittedTotal(GetFromDateTimes(duration, currentDateTime), currentDateTime);
        }

        /// <summary>
        /// Method to get the total number of HI fitted in a given fromDateTime and toDateTime uses ModifiedAt column
        /// </summary>
        /// <param name="fromDateTime"></param>
        /// <param name="toDateTime"></param>
        /// <returns></returns>
        public int NumberOfHIsFittedTotal(DateTime fromDateTime, DateTime toDateTime)
        {
            return _recommendationRepository.NumberOfHIsFittedTotal(fromDateTime, toDateTime);
        }

        /// <summary>
        /// Method to get dictionary with the number of HI fitted in a given fromDateTime and toDateTime uses ModifiedAt column
        /// </summary>
        /// <param name="duration"></param>
        /// <returns></returns>
        public IDictionary<string, int> NumberOfHIsFittedRespectively(EnumDuration duration)
        {
            var currentDateTime = DateTime.UtcNow;
            return _recommendationRepository.NumberOfHIsFittedRespectively(GetFromDateTimes(duration, currentDateTime), currentDateTime);
        }

        /// <summary>
        /// Method to get dictionary with the number of HI fitted in a given fromDateTime and toDateTime uses ModifiedAt column
        /// </summary>
        /// <param name="fromDateTime"></param>
        /// <param name="toDateTime"></param>
        /// <returns></returns>
        public IDictionary<string, int> NumberOfHIsFittedRespectively(DateTime fromDateTime, DateTime toDateTime)
        {
            return _recommendationRepository.NumberOfHIsFittedRespectively(fromDateTime, toDateTime);
        }

        #endregion "Public functions"
    }

    #endregion "Class Statistics"
}
