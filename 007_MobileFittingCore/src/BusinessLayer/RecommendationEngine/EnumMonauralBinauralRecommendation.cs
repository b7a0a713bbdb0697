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
        Binaural,

        // Names 005 and 006 use for the same states (stored numbers stay)
        NoRecommendation = Pending,
        NoReco = Pending,
        NotYetRecommended = Pending,
        None = Pending,
        MonauralRecommendationGenerated = Monaural,

        // States 005 and 006 use, appended so that stored numbers stay
        Success = Binaural + 1,
        Full,
        NotComplete,
        // The overview statuses the fitting screens set, read by BaseFittingActivity as the overview they stand for
        Audiogram = Monaural,
        BasicAndMF = NotComplete + 2,
        Continue = Binaural,
        DefaultProgramWithoutCluster = BasicAndMF + 2,
        Edited,
        FitFunAndFast,
        HNM,
        NoRecommendationNoise,
        NoRecommendationPure,
        Normal,
        NotAvailable,
        OnSpeechComfortFeedbackScreen,
        Recommendation,
        Recommended,
        Red,
        RespFitting = Monaural,
        WillNotBenefit = Red + 2,
        WithCluster
    }
}
