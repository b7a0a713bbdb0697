/*
 * Checks a user's chosen Recommendation against the engine's own recommendation and the device
 * power data, and returns the alert types that apply. Validate stores the recommendation in a
 * field that every private check reads, so the checks only make sense during a Validate call. The
 * strong-Hi check also overwrites _recommendedHi, so successive calls share that state. The
 * returned list always begins with NONE, so it is never empty.
 */
using System.Collections.Generic;
using Basic.Core.BusinessLayer.Configuration;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.DBManager;
using IConfigurationManager = Basic.Core.BusinessLayer.DBManager.IConfigurationManager;
using MobileFitting.Core.BusinessLayer.RecommendationEngine;
using MobileFitting.Core.BusinessLayer.Configuration;


namespace Basic.Core.BusinessLayer.RecommendationEngine
{
    public class UserSelectionValidator
    {
        /// <summary>
        /// These power values are compared with the result of GetDeviceLomax in
        /// WarningBetterWithMold.
        /// </summary>
        private const int DevicePowerTypeP = 130;
        private const int DevicePowerTypeSp = 138;
        private readonly IHiDataManager _hiDataManager;
        private readonly IRecommendationEngine _recommendationEngine;
        /// <summary>
        /// Set at the start of each Validate call and read by all the warning checks.
        /// </summary>
        private Recommendation _recommendation;
        private string _recommendedHi;

        public UserSelectionValidator(IRecommendationEngine recommendationEngine,
            IConfigurationManager configurationManager,
            IHiDataManager hiDataManager)
        {
            _recommendationEngine = recommendationEngine;
            _hiDataManager = hiDataManager;
            _hiDataManager = hiDataManager;
        }

        public List<MobileFitting.Core.BusinessLayer.RecommendationEngine.EnumAlertType> Validate(Recommendation recommendation)
        {
            _recommendation = recommendation;
            var warningEnums = new List<MobileFitting.Core.BusinessLayer.RecommendationEngine.EnumAlertType>
            {
                MobileFitting.Core.BusinessLayer.RecommendationEngine.EnumAlertType.NONE
            };
            if (WarningStrongSoundProfile())
                warningEnums.Add(MobileFitting.Core.BusinessLayer.RecommendationEngine.EnumAlertType.WARNING_STRONG_SOUND_PROFILE);

            // When the first call at this line returns false, the second is skipped and
            // WarningStrongHiThanRecommended runs again in the else-if, asking the engine a second
            // time. If both checks are true, both alerts are added; if only one is true, only its
            // alert is added.
            if (WarningStrongHiThanRecommended() && WarningStrongSoundProfileThanRecommended())
            {
                warningEnums.Add(MobileFitting.Core.BusinessLayer.RecommendationEngine.EnumAlertType.WARNING_STRONG_SOUND_PROFILE_HI_THAN_RECOMMENDED);
                warningEnums.Add(MobileFitting.Core.BusinessLayer.RecommendationEngine.EnumAlertType.WARNING_SOUND_PROFILE_THAN_RECOMMENED);
            }
            else if (WarningStrongHiThanRecommended())
            {
                warningEnums.Add(MobileFitting.Core.BusinessLayer.RecommendationEngine.EnumAlertType.WARNING_STRONG_SOUND_PROFILE_HI_THAN_RECOMMENDED);
            }
            else if (WarningStrongSoundProfileThanRecommended())
            {
                warningEnums.Add(MobileFitting.Core.BusinessLayer.RecommendationEngine.EnumAlertType.WARNING_SOUND_PROFILE_THAN_RECOMMENED);
            }

            if (WarningBetterWithMold())
                warningEnums.Add(MobileFitting.Core.BusinessLayer.RecommendationEngine.EnumAlertType.WARNING_BETTER_WITH_MOLD);

            return warningEnums;
        }

        private bool WarningStrongSoundProfile()
        {
            Dictionary<MobileFitting.Core.BusinessLayer.Configuration.EnumCluster, float> clusterLomaxDictionary =
                _hiDataManager.GetLomaxForClusters(_recommendation.HiName);
            if (clusterLomaxDictionary == null)
                return false;

            float lomax;
            // A cluster missing from the dictionary leaves lomax at 0, so it raises no warning
            // unless ClusterThreshold is below zero.
            clusterLomaxDictionary.TryGetValue(_recommendation.Cluster, out lomax);

            return lomax > RecommendationEngine.ClusterThreshold;
        }

        private bool WarningStrongSoundProfileThanRecommended()
        {
            // The recommended cluster is requested with an undefined mold rather than the chosen
            // one; None means there is no recommendation to compare with.
            EnumCluster recommendedCluster =
                _recommendationEngine.RecommendationCluster(_recommendation.CustomerId, _recommendation.EarSide,
                    _recommendation.HiName, EnumMold.Undefined);
            if (recommendedCluster == EnumCluster.None)
                return false;

            // Uses enum ordering: a chosen P4 against a recommended P3 gives a warning.
            return _recommendation.Cluster > recommendedCluster;
        }

        private bool WarningStrongHiThanRecommended()
        {
            IList<string> recommendedHi = _recommendationEngine.RecommendationHiName(_recommendation.CustomerId,
                _recommendation.EarSide);

            if (recommendedHi.Count == 0)
                return false;

            // Only the first recommended Hi name is used.
            _recommendedHi = recommendedHi[0];

            // The names are compared without regard to case, so choosing the recommended Hi itself
            // never warns.
            if (string.IsNullOrWhiteSpace(_recommendedHi) || _recommendation.HiName.ToLower().Equals(_recommendedHi.ToLower()))
                return false;

            Dictionary<EnumCluster, float> clusterLomaxDictionaryRecommendedHi =
                _hiDataManager.GetLomaxForClusters(_recommendedHi);
            Dictionary<EnumCluster, float> clusterLomaxDictionaryHi =
                _hiDataManager.GetLomaxForClusters(_recommendation.HiName);

            if (clusterLomaxDictionaryRecommendedHi == null || clusterLomaxDictionaryHi == null)
                return false;

            float lomaxRecommendedHi;
            // Both Hi products are compared only at cluster P6; a missing P6 entry counts as 0.
            // For example, 120 for the chosen Hi against 115 for the recommended one returns true.
            clusterLomaxDictionaryRecommendedHi.TryGetValue(EnumCluster.P6, out lomaxRecommendedHi);
            float lomaxHi;
            clusterLomaxDictionaryHi.TryGetValue(EnumCluster.P6, out lomaxHi);

            return lomaxHi > lomaxRecommendedHi;
        }

        private bool WarningBetterWithMold()
        {
            int lomax = _hiDataManager.GetDeviceLomax(_recommendation.HiName);

            // -1 means no device value is available, so no mold warning is raised.
            if (lomax == -1)
                return false;
            // With an open tip, a device value of 130 warns from cluster P5 upward and 138 warns
            // from P3 upward. Any other device value never warns.
            if (lomax == DevicePowerTypeP && _recommendation.Mold == EnumMold.OPENTIP &&
                _recommendation.Cluster >= EnumCluster.P5)
                return true;

            return lomax == DevicePowerTypeSp && _recommendation.Mold == EnumMold.OPENTIP &&
                   _recommendation.Cluster >= EnumCluster.P3;
        }
    }
}
