namespace MobileFitting.Core.BusinessLayer.RecommendationEngine
{
    /// <summary>
    ///     Enumeration to represent BiMonaural recommendation.
    /// </summary>
    public enum EnumRecommendation
    {
        /// <summary>
        ///     Represents no recommendation.
        /// </summary>
        Pending,

        /// <summary>
        ///     Represents left or right recommendation.
        /// </summary>
        Monaural,

        /// <summary>
        ///     Represents Bi Monaural recommendation.
        /// </summary>
        Binaural
    }
}
