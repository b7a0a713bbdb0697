using Autofac;
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.RecommendationEngine;
using System.Collections.Generic;

namespace Basic.Core.BusinessLayer.RecommendationEngine
{
    /// <summary>
    /// RecommendationEngine.
    /// </summary>
    public class RecommendationEngine : IRecommendationEngine
    {
        #region Properties

        /// <summary>
        /// Is No Recommendation.
        /// </summary>
        public static bool IsNoRecommendation { get; set; } = false;

        /// <summary>
        /// No Recommendation Message.
        /// </summary>
        public static string NoRecommendationMessage { get; set; } = string.Empty;

        /// <summary>
        /// These are static readonly rather than const, so other assemblies read the value at run
        /// time.
        /// </summary>
        public static readonly string TypeITC = "ITC";
        public static readonly string TypeCIC = "CIC";

        /// <summary>
        /// Cluster 1 and Cluster 2 difference threshold.
        /// </summary>
        public static int ClusterThreshold { get; set; } = 115;

        #endregion

        #region Fields

        /// <summary>
        /// RecommendationGet.
        /// </summary>
        private readonly RecommendationGet _recommendationGet;

        /// <summary>
        /// RecommendationSet.
        /// </summary>
        private readonly RecommendationSet _recommendationSet;

        #endregion

        #region Ctor

        /// <summary>
        /// Neither argument is checked, so a null one fails only when a method that uses it is
        /// first called. The Recommend overloads go to RecommendationSet and the Recommendation*
        /// queries to RecommendationGet. The static properties above are shared by every instance
        /// and thread, not kept per engine.
        /// </summary>
        public RecommendationEngine(RecommendationSet recommendationSet, RecommendationGet recommendationGet)
        {
            _recommendationSet = recommendationSet;
            _recommendationGet = recommendationGet;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Recommend.
        /// Performs recommendation for Acousticons and save audiograms and recommendation to SqLite.
        /// This is an overloaded function.
        /// </summary>
        /// <param name="customerId">Customer id.</param>
        /// <returns>Recommendation status.</returns>
        public MobileFitting.Core.BusinessLayer.RecommendationEngine.RecommendationStatus Recommend(string customerId)
        {
            return _recommendationSet.Recommend(customerId);
        }

        /// <summary>
        /// Recommend.
        /// Performs recommendation for MBox and save audiograms and recommendation to SqLite.
        /// This is an overloaded function.
        /// </summary>
        /// <param name="customerId">Customer id.</param>
        /// <param name="earSide">Ear side.</param>
        /// <returns>Recommendation status.</returns>
        public MobileFitting.Core.BusinessLayer.RecommendationEngine.RecommendationStatus Recommend(string customerId, EnumEarSide earSide)
        {
            return _recommendationSet.Recommend(customerId, earSide);
        }

        /// <summary>
        /// Recommends.
        /// Performs recommendation and save audiograms and recommendation to SqLite.
        /// This is an overloaded method.
        /// </summary>
        /// <param name="customerId">The customer identifier.</param>
        /// <param name="earSide">The ear side.</param>
        /// <param name="hiName">Is hi name. e.g MNC, UP1</param>
        /// <param name="couplingType">Type of the coupling. e.g BTTulip.</param>
        /// <returns>Recommendation status.</returns>
        public MobileFitting.Core.BusinessLayer.RecommendationEngine.RecommendationStatus Recommend(string customerId, EnumEarSide earSide, string hiName, EnumMold couplingType = default(EnumMold))
        {
            // Called on the concrete type with couplingType omitted, this receives
            // default(EnumMold), the enum's zero value. Called through IRecommendationEngine, it
            // receives OpenVent.
            return _recommendationSet.Recommend(customerId, earSide, hiName, couplingType);
        }

        /// <summary>
        /// Recommend.
        /// Performs recommendation for Acousticons and save audiograms and recommendation to SqLite.
        /// This is an overloaded function.
        /// </summary>
        /// <param name="customerId">Customer id.</param>
        /// <param name="cluster">Cluster value.</param>
        /// <param name="isFromSoundComfort">Is triggger from sound comfort.</param>
        /// <returns>Recommendation status.</returns>
        public MobileFitting.Core.BusinessLayer.RecommendationEngine.RecommendationStatus Recommend(string customerId, EnumCluster cluster, bool isFromSoundComfort = false)
        {
            return _recommendationSet.Recommend(customerId, cluster, isFromSoundComfort);
        }

        /// <summary>
        /// Recommend.
        /// Performs recommendation for MBox and save audiograms and recommendation to SqLite.
        /// This is an overloaded function.
        /// </summary>
        /// <param name="customerId">Customer id.</param>
        /// <param name="earSide">Ear side.</param>
        /// <param name="cluster">Cluster value.</param>
        /// <param name="isFromSoundComfort">Is triggger from sound comfort.</param>
        /// <returns>Recommendation status.</returns>
        public MobileFitting.Core.BusinessLayer.RecommendationEngine.RecommendationStatus Recommend(string customerId, EnumEarSide earSide, EnumCluster cluster, bool isFromSoundComfort = false)
        {
            return _recommendationSet.Recommend(customerId, earSide, cluster, isFromSoundComfort);
        }

        /// <summary>
        /// Recommendation Ear side.
        /// </summary>
        /// <param name="customerId">Id of customer.</param>
        /// <returns>Enum of ear side.</returns>
        public EnumEarSide RecommendationEarSide(string customerId)
        {
            return _recommendationGet.RecommendationEarSide(customerId);
        }

        /// <summary>
        /// Ear Side Recommended Hi Name.
        /// </summary>
        /// <param name="customerId">Id of customer.</param>
        /// <param name="side">Ear Side - JIM.</param>
        /// <returns>Hi name.</returns>
        public IList<string> RecommendationHiName(string customerId, EnumEarSide side)
        {
            return _recommendationGet.RecommendationHiName(customerId, side);
        }

        /// <summary>
        /// Recommend cluster.
        /// </summary>
        /// <param name="customerId">Id of customer.</param>
        /// <param name="side">Ear Side - JIM.</param>
        /// <param name="hiName">Hi name.</param>
        /// <param name="mold">Mold - JIM or Acousticon.</param>
        /// <returns>Cluster.</returns>
        public EnumCluster RecommendationCluster(string customerId, EnumEarSide side, string hiName, EnumMold mold = default(EnumMold))
        {
            // The same default split applies as in the hiName Recommend overload:
            // default(EnumMold) here, OpenVent through the interface.
            return _recommendationGet.RecommendationCluster(customerId, side, hiName, mold);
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
            return _recommendationGet.RecommendationMold(customerId, side, hiName);
        }

        #endregion
    }
}
