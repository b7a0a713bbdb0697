/*
 * Persists recommendation outcomes: it updates the customer record with the current ear side,
 * saves the recommendation, and deletes recommendations or audiograms for one side. The combined
 * write saves the recommendation only after the customer write has succeeded. Each method swallows
 * exceptions from its repository calls and reports through its return value: the boolean methods
 * give true only when the repository result is neither 0 nor -1, and the delete methods return the
 * repository count or -1 after an exception.
 */
using Autofac;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.DataAccessLayer;
using MobileFitting.Core.BusinessLayer.Configuration;
using System;
using System.Linq;

namespace Basic.Core.BusinessLayer.RecommendationEngine
{
    /// <summary>
    /// Recommendation To Db.
    /// </summary>
    public class RecommendationToDb
    {
        #region Fields

        /// <summary>
        /// Audiogram repository.
        /// </summary>
        private readonly IAudiogramRepository _audiogramRepository;

        /// <summary>
        /// Customer repository.
        /// </summary>
        private readonly ICustomerRepository _customerRepository;

        /// <summary>
        /// Recommendation repository.
        /// </summary>
        private readonly IRecommendationRepository _recommendationRepository;

        #endregion

        #region Ctor

        public RecommendationToDb(IAudiogramRepository audiogramRepository, ICustomerRepository customerRepository, IRecommendationRepository recommendationRepository)
        {
            _audiogramRepository = audiogramRepository;
            _customerRepository = customerRepository;
            _recommendationRepository = recommendationRepository;

        }
        #endregion

        /// <summary>
        /// Write customer and recommendation to db.
        /// </summary>
        /// <param name="recommendation">Recommendation DTO.</param>
        /// <param name="isFromSoundComfort">Is triggger from sound comfort.</param>
        /// <returns>Result of write operation to db.</returns>
        public bool WriteCustomerAndRecommendationToDb(Recommendation recommendation, bool isFromSoundComfort = false)
        {
            // -1 means "not saved": it stays -1 when the customer write fails or
            // SaveRecommendation throws, giving false.
            var result = -1;

            // This call sits outside the try but catches its own exceptions; a null recommendation
            // still throws here when CustomerId is read. If the customer write succeeds and the
            // recommendation save then throws, the customer changes stay and false is returned.
            var isSupportCustomerWriteSuccess = WriteCustomerToDb(recommendation.CustomerId, recommendation.EarSide, isFromSoundComfort);
            try
            {

                if (isSupportCustomerWriteSuccess)
                {
                    result = _recommendationRepository.SaveRecommendation(recommendation);
                }
            }
            catch (Exception)
            {
            }
            // For example, a save result of 1 gives true, while 0 or the initial -1 gives false.
            return (result != 0 && result != -1);
        }

        public bool WriteCustomerToDb(string customerId, EnumEarSide earSide, bool isFromSoundComfort = false)
        {
            var result = -1;
            try
            {
                var customerDto = _customerRepository.GetCustomer(customerId);
                // An unknown customer leaves result at -1, so nothing is saved and false is
                // returned.
                if (customerDto != null)
                {
                    // The current ear side is recorded in every case, including sound comfort.
                    customerDto.CurrentEarSide = earSide;

                    // this will not perform in case of sound comfort.
                    if (!isFromSoundComfort)
                    {
                        // fitting status is false because we have to restart fitting if new audiograms are present.
                        switch (earSide)
                        {
                            // Only LeftEar and RightEar reset that ear's pairing and fitting
                            // flags; Both or any other value leaves all flags unchanged.
                            case EnumEarSide.LeftEar:
                                customerDto.IsLeftEarPairingDone = false;
                                customerDto.IsLeftEarFittingDone = false;
                                break;
                            case EnumEarSide.RightEar:
                                customerDto.IsRightEarPairingDone = false;
                                customerDto.IsRightEarFittingDone = false;
                                break;
                        }
                    }

                    result = _customerRepository.SaveCustomer(customerDto, false);
                }
            }
            catch (Exception)
            {
            }
            return (result != 0 && result != -1);
        }

        /// <summary>
        /// The repository count is returned unchanged; -1 is returned when the repository throws,
        /// and is indistinguishable from a repository result of -1.
        /// </summary>
        public int DeleteRecommendation(string customerId, EnumEarSide side)
        {
            var result = -1;
            try
            {
                result = _recommendationRepository.DeleteRecommendation(customerId, side);
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// Same contract as DeleteRecommendation: the repository count, or -1 when the delete
        /// throws.
        /// </summary>
        public int DeleteAudiogram(string customerId, EnumEarSide side)
        {
            var result = -1;
            try
            {
                result = _audiogramRepository.DeleteAudiogram(customerId, side);
            }
            catch (Exception)
            {
            }
            return result;
        }
    }
}
