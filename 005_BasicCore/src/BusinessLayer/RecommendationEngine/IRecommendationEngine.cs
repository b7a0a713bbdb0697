/*
 * Declares the recommendation engine for a customer. The Recommend overloads narrow the request
 * step by step: by ear side, then by HI name and coupling type, or by cluster, optionally flagged
 * as coming from sound comfort. Each overload returns a RecommendationStatus. The remaining
 * methods expose the individual choices: ear side, candidate HI names, cluster and mold.
 */
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.DataAccessLayer;
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.DataStructures;
using MobileFitting.Core.BusinessLayer.DataStructures.HiData;
using MobileFitting.Core.BusinessLayer.RecommendationEngine;
using System.Collections.Generic;
using Audiogram = Basic.Core.BusinessLayer.DataStructures.Audiogram;
using Recommendation = Basic.Core.BusinessLayer.DataStructures.Recommendation;

namespace Basic.Core.BusinessLayer.RecommendationEngine
{
    public interface IRecommendationEngine
    {
        RecommendationStatus Recommend(string customerId);

        RecommendationStatus Recommend(string customerId, EnumEarSide earSide);

        /// <summary>
        /// When couplingType is omitted, it is EnumMold.OpenVent.
        /// </summary>
        RecommendationStatus Recommend(string customerId, EnumEarSide earSide, string hiName, EnumMold couplingType = EnumMold.OpenVent);

        RecommendationStatus Recommend(string customerId, EnumCluster cluster, bool isFromSoundComfort = false);

        RecommendationStatus Recommend(string customerId, EnumEarSide earSide, EnumCluster cluster, bool isFromSoundComfort = false);

        EnumEarSide RecommendationEarSide(string customerId);

        /// <summary>
        /// Returns a list, so more than one HI name can be offered for a side.
        /// </summary>
        IList<string> RecommendationHiName(string customerId, EnumEarSide side);

        /// <summary>
        /// Uses the same OpenVent default coupling as the Recommend overload that takes an HI name.
        /// </summary>
        EnumCluster RecommendationCluster(string customerId, EnumEarSide side, string hiName, EnumMold couplingType = EnumMold.OpenVent);

        EnumMold RecommendationMold(string customerId, EnumEarSide side, string hiName);
    }
}
