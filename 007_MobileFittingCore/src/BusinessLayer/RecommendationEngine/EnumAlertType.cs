namespace MobileFitting.Core.BusinessLayer.RecommendationEngine
{
    public enum EnumAlertType
    {
        None,
        WarningStrongProfile,
        WarningProfileHigherThanRecomm,
        WarningHihigherThanRecomm,
        WarningBetterWithMold
    }
}
