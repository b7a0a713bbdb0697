/*
 * Builds, stores and adjusts hearing-instrument recommendations for one ear side of a customer.
 * Each full Recommend overload starts from a success status and rejects an empty customer id. It
 * then loads the instrument list and audiograms and runs both validators. Next it asks the core
 * and the facade for the instrument name, mold, cluster and BestVc, and persists the result
 * through RecommendationToDb. The status returned by the Validator replaces the local one, so on
 * the normal path the validator's success object is what the caller gets. Failures in computation
 * or in the database write mostly go to NoRecommendationOperation, which removes the stored
 * recommendation and records the ear side on the customer, while the cluster-only overloads just
 * edit an existing stored recommendation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Basic.Core.BusinessLayer;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.DataAccessLayer;
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.DataStructures.HiData;
using MobileFitting.Core.BusinessLayer.RecommendationEngine;
using Audiogram = Basic.Core.BusinessLayer.DataStructures.Audiogram;
using FittingAudiogram = MobileFitting.Core.BusinessLayer.DataStructures.Audiogram.Audiogram;

namespace Basic.Core.BusinessLayer.RecommendationEngine {
    /// <summary>
    /// Holds no state of its own beyond the injected collaborators, so every call reads the current
    /// repository data again and the same instance can serve repeated recommendations.
    /// </summary>
    public class RecommendationSet {
        /// <summary>
        /// Source of the customer's audiograms, read either as the full list or as a single
        /// audiogram for one ear side.
        /// </summary>
        private readonly IAudiogramRepository _audiogramRepository;
        private readonly IRecommendationRepository _recommendationRepository;
        /// <summary>
        /// Chooses the ear side, the instrument name list and the mold from audiogram and
        /// instrument data.
        /// </summary>
        private readonly IRecommendationCore _recommendationCore;
        private readonly IConfigurationManager _configurationManager;
        private readonly IHiDataManager _hiDataManager;
        private readonly IHiBrandNameConverter _hiBrandNameConverter;
        /// <summary>
        /// Persists recommendations and customer data, and deletes recommendations or audiograms;
        /// its boolean or integer results decide the returned status.
        /// </summary>
        private readonly RecommendationToDb _recommendationToDb;
        private readonly RecommendationUtility _recommendationUtility;
        /// <summary>
        /// Returns a RecommendationStatus for instrument data and for audiograms; that object
        /// becomes the method's result when it is not a success.
        /// </summary>
        private readonly Validator _validator;
        /// <summary>
        /// Produces the cluster, mold and BestVc triple copied onto the recommendation; one
        /// overload takes the recommended mold and another takes the caller's coupling type.
        /// </summary>
        private readonly IRecommendationFacade _recommendationFacade;
        
        /// <summary>
        /// Initializes a new instance of the Recommendation
        /// </summary>
        /// <param name="recommendationCore">Instance of recommendationCore</param>
        /// <param name="recommendationToDb">Instance of recommendationToDb</param>
       /// <param name="recommendationUtility">Instance of recommendationUtility</param>
       /// <param name="validator">Instance of validator</param>
       /// <param name="audiogramRepository">Instance of audiogramrepository</param>
       /// <param name="recommendationRepository">Instance of recommendationRepository</param>
       /// <param name="configurationManager">Instance of configurationManager</param>
       /// <param name="hiDataManager">Instance of hiDataManager</param>
       /// <param name="hiBrandNameConverter">Instance of hiBrandNameConverter</param>
       /// <param name="recommendationFacade">Instance of vcReccomFacade</param>

        #region constructor
        public RecommendationSet(IRecommendationCore recommendationCore, RecommendationToDb recommendationToDb,
            RecommendationUtility recommendationUtility, Validator validator, IAudiogramRepository audiogramRepository
            , IRecommendationRepository recommendationRepository, IConfigurationManager configurationManager, IHiDataManager hiDataManager, IHiBrandNameConverter hiBrandNameConverter, IRecommendationFacade recommendationFacade) {
            // Only assigns the collaborators; nothing is called here, so construction has no
            // database side effects.
            _recommendationCore = recommendationCore;
            _recommendationToDb = recommendationToDb;
            _recommendationUtility = recommendationUtility;
            _validator = validator;
            _audiogramRepository = audiogramRepository;
            _recommendationRepository = recommendationRepository;
            _configurationManager = configurationManager;
            _hiDataManager = hiDataManager;
            _hiBrandNameConverter = hiBrandNameConverter;
            _recommendationFacade = recommendationFacade;
        }

       #endregion

       #region method
        /// <summary>
       /// sound comfort recommendation
       /// </summary>
       /// <param name="customerId">customer id</param>
       /// <returns>recommended status</returns>

        public RecommendationStatus Recommend(string customerId) {

            // Picks the ear side itself from all the customer's audiograms, then fills in the
            // instrument, mold, cluster and BestVc for that side.
            var err = new RecommendationStatus {
                Status = EnumAcknowledge.Success,
                StatusCode = StatusCodeKeys.StatusCodeSuccess
            };
            // An empty id stops the call before any repository access, with the argument error
            // code.
            if (String.IsNullOrEmpty(customerId)) {
                err.Status = EnumAcknowledge.Error;
                err.StatusCode = StatusCodeKeys.StatusCodeErrorArgumentNullEmpty;
                return err;
            }

            // The instrument list is loaded before the audiograms but validated first, so a bad
            // instrument list is reported even if the audiograms are also bad.
            var hiList = _recommendationUtility.GetHiList();

            var audiograms = _audiogramRepository.GetAudiograms(customerId);

            err = _validator.ValidateHiData(hiList);

            if (err.Status != EnumAcknowledge.Success) {
                return err;
            }

            // Cast converts each stored audiogram to the fitting audiogram type the validator and
            // core expect; the same conversion is repeated for RecommendedEarSide below.
            err = _validator.ValidateAudiograms(audiograms.Cast<FittingAudiogram>().ToList());
            if (err.Status != EnumAcknowledge.Success) {
                return err;
            }

            // If pairing for the customer's current ear is already done, the method returns the
            // validator's success status and leaves any stored recommendation unchanged.
            var currentEar = _recommendationUtility.GetCurrentEarSide(customerId);
            if (_recommendationUtility.IsPairingDone(customerId, currentEar)) {
                return err;
            }
            // Initialised to None so that, if RecommendedEarSide itself throws,
            // NoRecommendationOperation still receives a defined side.
            var recommendedEarSide = EnumEarSide.None;
            Recommendation recommendation;
            try {
                recommendedEarSide = _recommendationCore.RecommendedEarSide(audiograms.Cast<FittingAudiogram>().ToList(), null);
                // An existing recommendation for that side is reused, so its other fields survive;
                // only name, cluster, BestVc and mold are overwritten below.
                recommendation = _recommendationRepository.GetRecommendation(customerId, recommendedEarSide);

                /// Check whether recommendation is exist corresponding to the given customer and the side
                if (recommendation == null) {
                    recommendation = new Recommendation { CustomerId = customerId, EarSide = recommendedEarSide };
                }

                // First throws when no audiogram has the recommended side; the catch below turns
                // that into the no-suitable-instrument result.
                Audiogram audiogram = audiograms.First(x => x.EarSide == recommendedEarSide);

                // Only the first name from the core's result is used; an empty result throws and
                // is handled by the same catch.
                var recommendedHiName = _recommendationCore.RecommendedHi(audiogram, hiList).First();
                // Both names are lower-cased, so a list entry matches the recommended name
                // regardless of letter case.
                var hiData = hiList.First(x => x.HIName.ToLower().Equals(recommendedHiName.ToLower()));
                // The configuration flag tells the core whether molds are in use when choosing the
                // mold for the chosen instrument.
                var recommendedMold = _recommendationCore.RecommendedMold(hiData, _configurationManager.GetIsMoldsUsed());

                // The facade's mold, not the one from RecommendedMold, is what ends up stored on
                // the recommendation.
                var RecommendClusterMoldVc = _recommendationFacade.RecommendClusterMoldVc(audiogram, hiData, recommendedMold);
                recommendation.HiName = recommendedHiName;
                recommendation.Cluster = RecommendClusterMoldVc.Cluster;
                recommendation.BestVc = RecommendClusterMoldVc.BestVc;
                recommendation.Mold = RecommendClusterMoldVc.Mold;
            }
            catch (Exception) {
                // Any failure in the computation becomes the warning from
                // NoRecommendationOperation, so the caller sees no suitable instrument rather than
                // the exception.
                return NoRecommendationOperation(customerId, recommendedEarSide);
            }

            /// Write recommendation to db
            if (!_recommendationToDb.WriteCustomerAndRecommendationToDb(recommendation)) {
                // A failed write is treated the same as a failed computation: the stored
                // recommendation for the side is removed and the ear side is written to the
                // customer.
                return NoRecommendationOperation(customerId, recommendedEarSide);
            }
            return err;
        }

        /// <summary>
        /// Recommendation WITH AUDIOGRAM
        /// </summary>
        /// <param name="customerId">customer id</param>
        /// <param name="earSide">Recommendation type</param>
        /// <returns>recommended status</returns>
        public RecommendationStatus Recommend(string customerId, EnumEarSide earSide) {

            // Same flow as the first overload, but the caller fixes the ear side, so only that
            // side's audiogram is loaded and no ear-side choice is made.
            var err = new RecommendationStatus {
                Status = EnumAcknowledge.Success,
                StatusCode = StatusCodeKeys.StatusCodeSuccess
            };

            if (String.IsNullOrEmpty(customerId)) {
                err.Status = EnumAcknowledge.Error;
                err.StatusCode = StatusCodeKeys.StatusCodeErrorArgumentNullEmpty;
                return err;
            }

            var hiList = _recommendationUtility.GetHiList();
            // This single audiogram can be null; it is wrapped in a one-item list so the list
            // validator can check it.
            var audiogram = _audiogramRepository.GetAudiogram(customerId, earSide);

            err = _validator.ValidateHiData(hiList);
            if (err.Status != EnumAcknowledge.Success) {
                return err;
            }
            
            // Cast keeps a null element as null, so a missing audiogram reaches the validator
            // instead of failing in the conversion.
            err = _validator.ValidateAudiograms(new List<Audiogram> { audiogram }.Cast<FittingAudiogram>().ToList());
            if (err.Status != EnumAcknowledge.Success) {
                return err;
            }

            // Pairing is checked for the requested side, not for the customer's current ear as in
            // the first overload.
            if (_recommendationUtility.IsPairingDone(customerId, earSide)) {
                return err;
            }
            Recommendation recommendation;
            try {
                // The repository lookup sits inside the try here, so a lookup failure also leads
                // to NoRecommendationOperation.
                recommendation = _recommendationRepository.GetRecommendation(customerId, earSide);
               
                if (recommendation == null) {
                   recommendation = new Recommendation { CustomerId = customerId, EarSide = earSide };
                }
                // As in the first overload, only the first recommended name is used and it is
                // matched against the list ignoring case.
                var recommendedHiName = _recommendationCore.RecommendedHi(audiogram, hiList).First();
                var hiData = hiList.First(x => x.HIName.ToLower().Equals(recommendedHiName.ToLower()));
                var recommendedMold = _recommendationCore.RecommendedMold(hiData, _configurationManager.GetIsMoldsUsed());
            
                var RecommendClusterMoldVc = _recommendationFacade.RecommendClusterMoldVc(audiogram,hiData,recommendedMold);
                recommendation.HiName = recommendedHiName;
                recommendation.Cluster = RecommendClusterMoldVc.Cluster;
                recommendation.BestVc = RecommendClusterMoldVc.BestVc;
                recommendation.Mold = RecommendClusterMoldVc.Mold;
            }
            catch (Exception) {
                // Errors are reported against the caller's ear side, which is also the side whose
                // recommendation is deleted.
                return NoRecommendationOperation(customerId, earSide);
            }

            /// Write recommendation to db
            if (!_recommendationToDb.WriteCustomerAndRecommendationToDb(recommendation)) {
                // A failed write also goes through NoRecommendationOperation, so the caller
                // receives the warning status rather than a database error code.
                return NoRecommendationOperation(customerId, earSide);
            }
            return err;
        }

        /// <summary>
        /// Recommendation WITH AUDIOGRAM
        /// </summary>
        /// <param name="customerId">customer id</param>
        /// <param name="earSide">Recommendation type</param>
        /// <param name="hiName">HiName</param>
        /// <param name="couplingType">coupling type</param>
        /// <returns>recommended status</returns>
        public RecommendationStatus Recommend(string customerId, EnumEarSide earSide, string hiName, EnumMold couplingType) {

            // The choice depends on whether the customer has any audiogram, not on a particular
            // side; the id is used here before either path checks it for emptiness.
            if (!_recommendationUtility.GetIsAudiogramExists(customerId)) {
                return RecommendWithoutAudiogram(customerId, earSide, hiName, couplingType);
            }
            return RecommendWithAudiogram(customerId, earSide, hiName, couplingType);
        }

        /// <summary>
        /// Stores the caller's chosen instrument and derives cluster, mold and BestVc for it from
        /// the side's audiogram, with no pairing check and no ear-side choice.
        /// </summary>
        private RecommendationStatus RecommendWithAudiogram(string customerId, EnumEarSide earSide, string hiName, EnumMold couplingType) {
            var err = new RecommendationStatus {
                Status = EnumAcknowledge.Success,
                StatusCode = StatusCodeKeys.StatusCodeSuccess
            };
            // Both the id and the instrument name are required, because the name is stored and
            // used to find the instrument's data.
            if (String.IsNullOrEmpty(customerId) || String.IsNullOrEmpty(hiName)) {
                err.Status = EnumAcknowledge.Error;
                err.StatusCode = StatusCodeKeys.StatusCodeErrorArgumentNullEmpty;
                return err;
            }

            var hiList = _recommendationUtility.GetHiList();
            var audiogram = _audiogramRepository.GetAudiogram(customerId, earSide);

            err = _validator.ValidateHiData(hiList);
            if (err.Status != EnumAcknowledge.Success) {
                return err;
            }

            err = _validator.ValidateAudiograms(new List<Audiogram> { audiogram }.Cast<FittingAudiogram>().ToList());
            if (err.Status != EnumAcknowledge.Success) {
                return err;
            }

            // Loaded outside the try, so a repository failure here is not converted into an error
            // status by the catches below.
            var recommendation = _recommendationRepository.GetRecommendation(customerId, earSide);

            if (recommendation == null) {
                recommendation = new Recommendation { CustomerId = customerId, EarSide = earSide };
            }

            try {

                recommendation.HiName = hiName; /* Updating hi name to the given hi */
                // Gets the product group for the configured brand and the chosen name; only the
                // CrosTalk group changes how the instrument entry is picked.
                var productGroup = _hiDataManager.GetProductGroup(_hiBrandNameConverter.ConvertEnumToString(_configurationManager.GetHiBrand()), recommendation.HiName);
                HiDataDto hiData;
                if (EnumProductGroup.CrosTalk.ToString() == productGroup) {
                    // For CrosTalk instruments the list holds entries per coupling:
                    // ComplyDomeWithSleeve is kept as asked, and any other value, for example
                    // None, becomes ComplySoundDirectSleeve.
                    var coupling = (couplingType == EnumMold.ComplyDomeWithSleeve) ? couplingType : EnumMold.ComplySoundDirectSleeve;
                    // The coupling is matched by the enum's text form against the entry's
                    // CouplingType string, together with the name ignoring case.
                    hiData = hiList.First(x => x.HIName.ToLower().Equals(hiName.ToLower()) && x.CouplingType == coupling.ToString());
                }
                else {
                   // Other product groups take the first entry whose name matches ignoring case.
                   hiData = hiList.First(x => x.HIName.ToLower().Equals(hiName.ToLower()));
                }
                // This facade overload takes the caller's coupling type instead of a mold
                // recommended by the core.
                var RecommendClusterMoldVc = _recommendationFacade.RecommendClusterMoldVc(couplingType, audiogram, hiData);
                recommendation.Mold = RecommendClusterMoldVc.Mold;
                recommendation.Cluster = RecommendClusterMoldVc.Cluster;
                recommendation.BestVc = RecommendClusterMoldVc.BestVc;

                // A coupling chosen by the caller wins over the facade's mold; None keeps the
                // facade's choice.
                if (couplingType != EnumMold.None) {
                    recommendation.Mold = couplingType;
                }
            }
            catch (InvalidOperationException) {
                err.Status = EnumAcknowledge.Error;
                err.StatusCode = StatusCodeKeys.StatusCodeErrorInvalidOperation;
                return err;
            }
            catch (Exception) {
                // Unlike the automatic overloads, failures here return error codes directly and do
                // not delete anything.
                err.Status = EnumAcknowledge.Error;
                err.StatusCode = StatusCodeKeys.StatusCodeErrorException;
                return err;
            }

            /// Write recommendation to db
            if (_recommendationToDb.WriteCustomerAndRecommendationToDb(recommendation)) {
                return err;
            }
            // Reached only when the write reports failure; the recommendation changes above are
            // then not stored.
            err.Status = EnumAcknowledge.Error;
            err.StatusCode = StatusCodeKeys.StatusCodeErrorDbException;
            return err;
        }

        /// <summary>
        ///  Recommendation WITHOUT AUDIOGRAM
        /// </summary>
        /// <param name="customerId">customer  id</param>
        /// <param name="earSide">Recoommendation ear side</param>
        /// <param name="hiName">Hi name to be recommended</param>
        /// <param name="couplingType">Coupling type</param>
        /// <returns>recommended status</returns>
        private RecommendationStatus RecommendWithoutAudiogram(string customerId, EnumEarSide earSide, string hiName, EnumMold couplingType) {

            var err = new RecommendationStatus {
                Status = EnumAcknowledge.Success,
                StatusCode = StatusCodeKeys.StatusCodeSuccess
            };
            // Same required inputs as the audiogram path, since the caller's name is stored in
            // both branches below.
            if (String.IsNullOrEmpty(customerId) || String.IsNullOrEmpty(hiName)) {
                err.Status = EnumAcknowledge.Error;
                err.StatusCode = StatusCodeKeys.StatusCodeErrorArgumentNullEmpty;
                return err;
            }

            var hiList = _recommendationUtility.GetHiList();
            // May be null for this side, which is the case this method is built to accept.
            var audiogram = _audiogramRepository.GetAudiogram(customerId, earSide);

            err = _validator.ValidateHiData(hiList);
            if (err.Status != EnumAcknowledge.Success) {
                return err;
            }

            err = _validator.ValidateAudiograms(new List<Audiogram> { audiogram }.Cast<FittingAudiogram>().ToList());
            // A null-audiogram result is tolerated and handled below; any other validation
            // failure, such as bad audiogram data, still stops the call.
            if (err.Status != EnumAcknowledge.Success) {
                /* Audiogram exists if its accepted for recommendation, otherwise continue with recommendation without audiogram */
                if (err.StatusCode != StatusCodeKeys.StatusCodeErrorAudiogramNull) {
                    return err;
                }
            }

            var recommendation = _recommendationRepository.GetRecommendation(customerId, earSide);

            if (recommendation == null) {
                recommendation = new Recommendation { CustomerId = customerId, EarSide = earSide };
            }
            try {

                // StatusCode still holds the null-audiogram code from validation, which is how
                // this branch knows no audiogram was found.
                if (err.StatusCode == StatusCodeKeys.StatusCodeErrorAudiogramNull) {
                    /* Audiogram is null */
                    err.Status = EnumAcknowledge.Success;
                    // The status is reset to success because a missing audiogram is expected on
                    // this path.
                    err.StatusCode = StatusCodeKeys.StatusCodeSuccess;

                    recommendation.HiName = hiName;  /* Updating hi name to the given hi */
                    // Without an audiogram no cluster can be derived, so the cluster is cleared
                    // and BestVc is left as it was loaded or created.
                    recommendation.Cluster = EnumCluster.None;
                    recommendation.Mold = EnumMold.None;

                    // The mold becomes the caller's coupling when one is given, otherwise it stays
                    // None.
                    if (couplingType != EnumMold.None) {
                        recommendation.Mold = couplingType;
                    }
                }
                else {

                    // An audiogram passed validation, so this branch repeats the audiogram path's
                    // instrument selection and facade call.
                    recommendation.HiName = hiName; /* Updating hi name to the given hi */
                    var productGroup = _hiDataManager.GetProductGroup(_hiBrandNameConverter.ConvertEnumToString(_configurationManager.GetHiBrand()), recommendation.HiName);

                    HiDataDto hiData;
                    if (EnumProductGroup.CrosTalk.ToString() == productGroup) {
                        var coupling = (couplingType == EnumMold.ComplyDomeWithSleeve) ? couplingType : EnumMold.ComplySoundDirectSleeve;
                        hiData = hiList.First(x => x.HIName.ToLower().Equals(hiName.ToLower()) && x.CouplingType == coupling.ToString());
                    }
                    else {
                        hiData = hiList.First(x => x.HIName.ToLower().Equals(hiName.ToLower()));
                    }
                    var recommendClusterMoldVc = _recommendationFacade.RecommendClusterMoldVc(couplingType, audiogram, hiData);
                    recommendation.Mold = recommendClusterMoldVc.Mold;
                    recommendation.Cluster = recommendClusterMoldVc.Cluster;
                    recommendation.BestVc = recommendClusterMoldVc.BestVc;

                    if (couplingType != EnumMold.None) {
                        recommendation.Mold = couplingType;
                    }
                }
            }
            catch (Exception) {
                // Here failures fall back to NoRecommendationOperation, unlike
                // RecommendWithAudiogram, which returns error codes directly.
                return NoRecommendationOperation(customerId, earSide);
            }
            /// Write recommendation to db
            if (!_recommendationToDb.WriteCustomerAndRecommendationToDb(recommendation)) {
                return NoRecommendationOperation(customerId, earSide);
            }
            return err;
        }

       /// <summary>
       /// Recommendation called from FittingViewModel when customer selects any VC mode from Fitting page
       /// </summary>
       /// <param name="customerId">Customer ID</param>
       /// <param name="cluster">vent size as enum type</param>
       /// <param name="isFromSoundComfort">is from sound comfort indicating whether recommendation called from fitting or sound comfort</param>
       /// <returns>recommended status</returns>

        public RecommendationStatus Recommend(string customerId, EnumCluster cluster, bool isFromSoundComfort = false) {
            // Changes only the cluster of the recommendation stored for the customer's current
            // ear; no instrument or audiogram is read or validated.
            var err = new RecommendationStatus {
                Status = EnumAcknowledge.Success,
                StatusCode = StatusCodeKeys.StatusCodeSuccess
            };
            if (String.IsNullOrEmpty(customerId)) {
                err.Status = EnumAcknowledge.Error;
                err.StatusCode = StatusCodeKeys.StatusCodeErrorArgumentNullEmpty;
                return err;
            }

            var currentEar = _recommendationUtility.GetCurrentEarSide(customerId);
            // The current ear comes from the customer record, so this overload acts on whichever
            // side that record names.
            var recommendation = _recommendationRepository.GetRecommendation(customerId, currentEar);

            /// Check whether recommendation is present with the given customer and the side.
            /// If recommendation exists, update the vent size and write recommendation to db.

            if (recommendation != null) {
                // Only the cluster changes; name, mold and BestVc keep their stored values.
                recommendation.Cluster = cluster;

                /// Write recommendation to db
                if (_recommendationToDb.WriteCustomerAndRecommendationToDb(recommendation, isFromSoundComfort)) {
                    return err;
                }
                err.Status = EnumAcknowledge.Error;
                err.StatusCode = StatusCodeKeys.StatusCodeErrorDbException;
                return err;
            }

            // Without an earlier recommendation for that ear there is nothing to change, and
            // nothing is written.
            err.Status = EnumAcknowledge.Error;
            err.StatusCode = StatusCodeKeys.StatusCodeErrorNoPriorRecomm;
            return err;
        }

       /// <summary>
       /// Updates the vent size of an existing recommendation for the given ear side
       /// </summary>
       /// <param name="customerId">Customer ID</param>
       /// <param name="earSide">Ear side</param>
       /// <param name="cluster"> vent size as enum type.</param>
       /// <param name="isFromSoundComfort">is from sound comfort indicating whether recommendation called from fitting or sound comfort</param>
       /// <returns>recommended status</returns>

        public RecommendationStatus Recommend(string customerId, EnumEarSide earSide, EnumCluster cluster, bool isFromSoundComfort = false) {
            // Same update as the previous overload, but for the caller's ear side instead of the
            // customer's current ear.
            var err = new RecommendationStatus {
                Status = EnumAcknowledge.Success,
                StatusCode = StatusCodeKeys.StatusCodeSuccess
            };
            if (String.IsNullOrEmpty(customerId)) {
                err.Status = EnumAcknowledge.Error;
                err.StatusCode = StatusCodeKeys.StatusCodeErrorArgumentNullEmpty;
                return err;
            }

            var recommendation = _recommendationRepository.GetRecommendation(customerId, earSide);

            /// Check whether recommendation is present with the given customer and the side.
            /// If recommendation exists, update the vent size and write recommendation to db.

            if (recommendation != null) {
                // A recommendation created by any of the full Recommend calls must exist for this
                // side; otherwise the no-prior-recommendation error is returned.
                recommendation.Cluster = cluster;

                /// Write recommendation to db
                if (_recommendationToDb.WriteCustomerAndRecommendationToDb(recommendation, isFromSoundComfort)) {
                    return err;
                }
                err.Status = EnumAcknowledge.Error;
                err.StatusCode = StatusCodeKeys.StatusCodeErrorDbException;
                return err;
            }

            err.Status = EnumAcknowledge.Error;
            err.StatusCode = StatusCodeKeys.StatusCodeErrorNoPriorRecomm;
            return err;
        }

        /// <summary>
        /// If no suitable HI can be recommended, this method will update current side as Customer.CurrentActiveEar is updated based on Recommendation type
        /// </summary>
        /// <param name="customerId">Custome rID</param>
        /// <param name="side">Ear Side</param>
        /// <returns>recommendation status</returns>
        public RecommendationStatus NoRecommendationOperation(string customerId, EnumEarSide side) {

            // The baseline result is a warning with the no-suitable-instrument code; it becomes an
            // error only when a delete or the customer write fails.
            var err = new RecommendationStatus {
                Status = EnumAcknowledge.Warning,
                StatusCode = StatusCodeKeys.StatusCodeErrorNoSuitableHi
            };

            /* Check whether a recommendation in already exists for the customer, if so delete the recommendation */
            if (_recommendationRepository.GetRecommendation(customerId, side) != null) {
                // A delete result of 0 or -1 counts as failure; any other number lets the
                // operation continue.
                var recommendationDeleteStatus = _recommendationToDb.DeleteRecommendation(customerId, side);
                if (recommendationDeleteStatus == 0 || recommendationDeleteStatus == -1) {
                    err.Status = EnumAcknowledge.Error;
                    err.StatusCode = StatusCodeKeys.StatusCodeErrorException;
                    return err;
                }
            }

            // The audiogram for the side is deleted only when the utility reports that the
            // customer has no audiogram.
            if (!_recommendationUtility.GetIsAudiogramExists(customerId)) {
                var deleteAudiogramStatus = _recommendationToDb.DeleteAudiogram(customerId, side);
                if (deleteAudiogramStatus == 0 || deleteAudiogramStatus == -1) {
                    err.Status = EnumAcknowledge.Error;
                    err.StatusCode = StatusCodeKeys.StatusCodeErrorException;
                    return err;
                }
            }

            /// update CurrentActiveEar by calling overridden WriteCustomerToDb method
            if (_recommendationToDb.WriteCustomerToDb(customerId, side)) {
                return err;
            }
            // The warning status is replaced by a database error only when the customer write
            // fails.
            err.Status = EnumAcknowledge.Error;
            err.StatusCode = StatusCodeKeys.StatusCodeErrorDbException;
            return err;
        }

       #endregion

    }
}
