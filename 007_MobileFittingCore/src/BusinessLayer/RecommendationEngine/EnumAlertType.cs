/*
 * Warning kinds a recommendation can raise, each reachable under several alias names that share
 * its numeric value.
 */
namespace MobileFitting.Core.BusinessLayer.RecommendationEngine
{
    public enum EnumAlertType
    {
        None,
        WarningStrongProfile,
        WarningProfileHigherThanRecomm,
        WarningHihigherThanRecomm,
        WarningBetterWithMold,

        // Names Basic.Core (005) uses for the same alerts
        NONE = None,
        WARNING_STRONG_SOUND_PROFILE = WarningStrongProfile,
        WARNING_SOUND_PROFILE_THAN_RECOMMENED = WarningProfileHigherThanRecomm,
        WARNING_STRONG_SOUND_PROFILE_HI_THAN_RECOMMENDED = WarningHihigherThanRecomm,
        WARNING_BETTER_WITH_MOLD = WarningBetterWithMold,

        // Names the app (006 CommonAlertDialog) reads the same alerts under
        NoAlert = None,
        /// <summary>
        /// Each alias equals its original, so GeneralMaximumOutputControl is 1 like
        /// WarningStrongProfile, and a switch cannot list both names as separate cases.
        /// </summary>
        GeneralMaximumOutputControl = WarningStrongProfile,
        GeneralCompressionControl = WarningProfileHigherThanRecomm,
        GeneralChangeHearingInstrumentAlert = WarningHihigherThanRecomm,
        GeneralMPO = WarningBetterWithMold
    }
}
