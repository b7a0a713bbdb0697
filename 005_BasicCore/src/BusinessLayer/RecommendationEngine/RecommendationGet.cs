/*
 * Answers read-only recommendation queries for a customer: which ear side, which hi names, which
 * cluster and which mold. Each query rejects a null or empty id (and hi name where one is taken),
 * loads audiogram data from the repository, runs it (and hi data where used) through the
 * validator, and only on an Ok status asks the recommendation core or facade. A failed guard or a
 * caught exception returns a neutral fallback (Both, an empty list, or None) instead of throwing.
 * Cluster and mold share one facade call and read different fields of its result.
 */
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Core.DataAccessLayer;
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.DataStructures.HiData;
using MobileFitting.Core.BusinessLayer.RecommendationEngine;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Basic.Core.BusinessLayer.RecommendationEngine
{
    /// <summary>
    /// RecommendationGet.
    /// </summary>
    public class RecommendationGet
    {
        #region Fields

        /// <summary>
        /// IAudiogramRepository.
        /// </summary>
        private readonly IAudiogramRepository _audiogramRepository;

        /// <summary>
        /// IConfigurationManager.
        /// </summary>
        private readonly IConfigurationManager _configurationManager;

        /// <summary>
        /// IRecommendationFacade.
        /// </summary>
        private readonly IRecommendationFacade _recommendationFacade;

        /// <summary>
        /// IRecommendationCore.
        /// </summary>
        private readonly IRecommendationCore _recommendationCore;

        /// <summary>
        /// RecommendationUtility.
        /// </summary>
        private readonly RecommendationUtility _recommendationUtility;

        /// <summary>
        /// Validator.
        /// </summary>
        private readonly Validator _validator;

        #endregion

        #region Ctor

        /// <summary>
        /// No argument is checked for null here, so a null dependency only shows up when a method
        /// that uses it is called.
        /// </summary>
        public RecommendationGet(IRecommendationCore recommendationCore, RecommendationUtility recommendationUtility, Validator validator, IAudiogramRepository audiogramRepository, IConfigurationManager configurationManager, IRecommendationFacade recommendationFacade)
        {
            _recommendationCore = recommendationCore;
            _recommendationUtility = recommendationUtility;
            _validator = validator;
            _audiogramRepository = audiogramRepository;
            _configurationManager = configurationManager;
            _recommendationFacade = recommendationFacade;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Recommendation Ear side.
        /// </summary>
        /// <param name="customerId">Id of customer.</param>
        /// <returns>Enum of ear side.</returns>
        public EnumEarSide RecommendationEarSide(string customerId)
        {
            // An empty id returns Both, the same value given for every other failure and for the
            // single-audiogram case, so callers cannot tell missing data from a real Both answer.
            if (string.IsNullOrEmpty(customerId))
            {
                return EnumEarSide.Both;
            }

            // Check existance of audiogram.
            if (!_recommendationUtility.GetIsAudiogramExists(customerId))
            {
                return EnumEarSide.Both;
            }

            // All audiograms of the customer are loaded here, not one side; they are cast to the
            // shared Audiogram type because the validator and the core take that type.
            var audiograms = _audiogramRepository.GetAudiograms(customerId);

            // Perform validation.
            if (_validator.ValidateAudiograms(audiograms.Cast<MobileFitting.Core.BusinessLayer.DataStructures.Audiogram.Audiogram>().ToList()).Status != EnumAcknowledge.Ok)
            {
                return EnumEarSide.Both;
            }

            // Only a count other than one is handed to the core, with null as its second argument;
            // exactly one audiogram returns Both without consulting the core.
            if(audiograms.Count != 1)
            {
                return _recommendationCore.RecommendedEarSide(audiograms.Cast<MobileFitting.Core.BusinessLayer.DataStructures.Audiogram.Audiogram>().ToList(), null);
            }
            return EnumEarSide.Both;
        }

        /// <summary>
        /// Ear Side Recommended Hi Name.
        /// </summary>
        /// <param name="customerId">Id of customer.</param>
        /// <param name="side">Ear Side - JIM.</param>
        /// <returns>Hi name.</returns>
        public IList<string> RecommendationHiName(string customerId, EnumEarSide side)
        {
            // Starting with an empty list means every early return hands back an empty, non-null
            // list rather than null.
            IList<string> hiList = new List<string>();

            if (string.IsNullOrEmpty(customerId))
            {
                return hiList;
            }

            // Check existance of audiogram.
            if (!_recommendationUtility.GetIsAudiogramExists(customerId))
            {
                return hiList;
            }

            // Only the audiogram for the requested side is loaded, and it is wrapped in a one-item
            // list because the validator takes a list.
            var audiogram = _audiogramRepository.GetAudiogram(customerId, side);

            // Perform validation.
            if (_validator.ValidateAudiograms(new List<Audiogram> { audiogram }.Cast<MobileFitting.Core.BusinessLayer.DataStructures.Audiogram.Audiogram>().ToList()).Status != EnumAcknowledge.Ok)
            {
                return hiList;
            }
            try
            {
                // The core chooses from the full hi list supplied by the utility and returns its
                // own list, which replaces the empty one.
                hiList = _recommendationCore.RecommendedHi(audiogram, _recommendationUtility.GetHiList());
            }
            catch (NoHiRecommendationException)
            {
                // Both caught exception types collapse to an empty list, so "no recommendation"
                // and invalid input look the same to the caller; any other exception type
                // propagates.
                hiList = new List<string>();
            }
            catch (InvalidOperationException)
            {
                hiList = new List<string>();
            }

            return hiList;
        }

        /// <summary>
        /// Recommend cluster.
        /// </summary>
        /// <param name="customerId">Id of customer.</param>
        /// <param name="side">Ear Side - JIM.</param>
        /// <param name="hiName">Hi name.</param>
        /// <returns>Cluster.</returns>
        public EnumCluster RecommendationCluster(string customerId, EnumEarSide side, string hiName, EnumMold moldType = default(EnumMold))
        {
            // Both the id and the hi name are required; either one null or empty returns None
            // before any repository access.
            if (string.IsNullOrEmpty(customerId) || string.IsNullOrEmpty(hiName))
            {
                return EnumCluster.None;
            }

            // Retirvee audiogram as per id and side from Sql Lite.
            var audiogram = _audiogramRepository.GetAudiogram(customerId, side);

            // Retirvee Hi data object as per name Sql Lite.
            var hiDataObject = _recommendationUtility.GetHiData(hiName);

            // Perform validation.
            if (_validator.ValidateHiData(new List<HiDataDto> { hiDataObject }).Status != EnumAcknowledge.Ok || _validator.ValidateAudiograms(new List<Audiogram> { audiogram }.Cast<MobileFitting.Core.BusinessLayer.DataStructures.Audiogram.Audiogram>().ToList()).Status != EnumAcknowledge.Ok)
            {
                // Because of the short-circuit ||, the audiogram is validated only when the hi
                // data passed; a failure of either gives None.
                return EnumCluster.None;
            }

            // Recommend.
            
            try
            {
                // The caller's mold goes through to the facade, so the cluster can change with the
                // mold chosen; when omitted it is default(EnumMold). Only the Cluster field of the
                // facade result is used.
                return _recommendationFacade.RecommendClusterMoldVc(audiogram, hiDataObject, moldType).Cluster;
            }
            catch (InvalidOperationException)
            {
                // Only InvalidOperationException is turned into None here; other exceptions from
                // the facade reach the caller.
                return EnumCluster.None;
            }
        }

        /// <summary>
        /// Recommend Mold.
        /// </summary>
        /// <param name="customerId">Id of customer.</param>
        /// <param name="side">Ear Side - JIM.</param>
        /// <param name="hiName">Hi name.</param>
        /// <returns>Mold.</returns>
        public EnumMold RecommendationMold(string customerId, EnumEarSide side, string hiName)
        {
            if (string.IsNullOrEmpty(customerId) || string.IsNullOrEmpty(hiName))
            {
                // The same id and hi name guard as the cluster query, followed by an
                // audiogram-existence check before loading.
                return EnumMold.None;
            }

            // Check existance of audiogram.
            if (!_recommendationUtility.GetIsAudiogramExists(customerId))
            {
                return EnumMold.None;
            }

            // Retirvee audiogram as per id and side from Sql Lite.
            var audiogram = _audiogramRepository.GetAudiogram(customerId, side);

            // Retirvee Hi data object as per name Sql Lite.
            var hiDataObject = _recommendationUtility.GetHiData(hiName);

            // Perform validation.
            if (_validator.ValidateHiData(new List<HiDataDto> { hiDataObject }).Status != EnumAcknowledge.Ok || _validator.ValidateAudiograms(new List<Audiogram> { audiogram }.Cast<MobileFitting.Core.BusinessLayer.DataStructures.Audiogram.Audiogram>().ToList()).Status != EnumAcknowledge.Ok)
            {
                return EnumMold.None;
            }

            // The facade is asked with EnumMold.None as the mold, and only the Mold field of its
            // result is read.
            try
            {
                // Recommend mold.
                return _recommendationFacade.RecommendClusterMoldVc(audiogram, hiDataObject, EnumMold.None).Mold;
            }
            catch (Exception)
            {
                // Every exception type is caught here, so this query never throws from the facade
                // call, unlike the cluster query.
                return EnumMold.None;
            }
        }
        #endregion
    }
}
