namespace MobileFitting.Core.BusinessLayer.RecommendationEngine
{
    /// <summary>
    ///     Enumeration for the recommendation operation status code.
    /// </summary>
    public enum EnumAcknowledge
    {
        /// <summary>
        ///     Represents success status code.
        /// </summary>
        Success,
        /// <summary>
        ///     Represents failure status code.
        /// </summary>
        Failure,
        /// <summary>
        ///     Represents no recommendation status.
        /// </summary>
        NoRecommendation
    }
}
